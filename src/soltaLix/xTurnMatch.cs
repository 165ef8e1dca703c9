/*
 * The LeaveMatch method has an empty body, so calling it has no effect.
 */
using UnityEngine;

namespace soltaLix
{
	public class xTurnMatch : MonoBehaviour
	{
		public void LeaveMatch()
		{

		}
	}
}
