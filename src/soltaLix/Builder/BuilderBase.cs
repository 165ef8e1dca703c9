/*
 * Runs a one-time build pass over a GameObject tree: each builder runs its own TryBuild hook
 * first, then starts the pass on every builder beneath it.
 */
using UnityEngine;
using soltaLix.xDictionary;

namespace soltaLix.Builder
{
	public class BuilderBase : MonoBehaviour
	{
		private bool isBuilded;

		void Start()
		{

		}

		public void TryBuildBase()
		{
			if(isBuilded)
				return;
			// Set before building because the child scan also returns this component, and the flag
			// makes that repeat call return at once instead of recursing.
			isBuilded = true;

			TryBuild();
			TryBuildChild();
		}

		protected virtual void TryBuild()
		{

		}

		private void TryBuildChild()
		{
			// The true argument includes inactive children, so builders on hidden objects are
			// built too.
			var builders = GetComponentsInChildren<BuilderBase>(true);

			for(int i=0; i<builders.Length; i++)
			{
				builders[i].TryBuildBase();
			}
		}
	}
}
