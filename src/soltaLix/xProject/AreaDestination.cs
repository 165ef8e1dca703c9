/*
 * Each enabled instance overwrites the shared static destination, so the last one enabled wins.
 */
namespace soltaLix.xProject
{
	using UnityEngine;

	public class AreaDestination : MonoBehaviour
	{
		public Transform pointDestination;

		public static Transform s_PointDestination;

		private void OnEnable()
		{
			AreaDestination.s_PointDestination = this.pointDestination;
		}
	}
}
