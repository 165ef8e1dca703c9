/*
 * Component whose OnClick message handler has an empty body.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {
    void OnClick() {
    }
}
