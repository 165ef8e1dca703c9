/*
 * On every pointer click on this object, broadcasts the parameterless "ShotButton" Messenger
 * message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace soltaLix.Tool
{
	public class FxButton : MonoBehaviour, IPointerClickHandler
	{
		public void OnPointerClick(PointerEventData eventData)
		{
			Messenger.Broadcast("ShotButton");
		}
	}
}
