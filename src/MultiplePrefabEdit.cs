using UnityEngine;

///<summary>This is a dummy class. No functionality of itself.</summary>
public class MultiplePrefabEdit : MonoBehaviour {
}
