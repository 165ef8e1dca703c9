/*
 * Marks the saved body asset at the given id as owned and saves that entry at once.
 */
using UnityEngine;

namespace soltaLix.xProject.Helper
{
    public class UnlockBody : MonoBehaviour
    {
        public UnlockBody()
        {

        }

        public void Unlock(int id)
        {
            Singleton<MnSave>.ins.asset.body[id].owned = true;

            Singleton<MnSave>.ins.asset.body[id].Save();
        }
    }
}
