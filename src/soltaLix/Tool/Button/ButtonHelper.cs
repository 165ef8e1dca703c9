/*
 * Declares a component with no fields and no behavior.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.Tool.Button
{
	public class ButtonHelper : MonoBehaviour
	{
		
	}
}
