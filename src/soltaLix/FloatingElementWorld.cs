/*
 * Clones the pair prefab under the MnFloatingUI instance, points its FloatingElementUI back at
 * this transform, and destroys the clone along with this object.
 */
using UnityEngine;


namespace soltaLix
{
	/// <summary>
	/// 挂到对象上，为其创建一个浮动UI元素
	/// </summary>
	public class FloatingElementWorld : MonoBehaviour 
	{
		public GameObject pair;

		void Awake () 
		{
			if (MnFloatingUI.ins) {
				// The field is overwritten with the clone, so OnDestroy removes this instance
				// rather than the prefab.
				pair = GameObject.Instantiate (pair);
				pair.transform.parent = MnFloatingUI.ins.transform;

				pair.GetComponent<FloatingElementUI>().pair = transform;
				pair.transform.Reset();
			}
		}

		void OnDestroy () 
		{
			if (MnFloatingUI.ins) {
				Destroy (pair.gameObject);
			}
		}
	}
}
