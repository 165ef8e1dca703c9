/*
 * Component exposing one string-keyed string KeyValue pair for inspector editing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using soltaLix.xKeyValue;

public class KeyValueGeneric : MonoBehaviour
{
	[SerializeField]
	public KeyValue<string, string> stringString;
}
