/*
 * Sets the bool parameter named key on animator to whatever Set receives, for example from a UI
 * event.
 */
using UnityEngine;

namespace soltaLix {
    public class AnimatorSetBool : MonoBehaviour {

        //=================
        public Animator animator;

        public string key;

        //=================
        public void Set(bool value) { animator.SetBool(key, value); }

        //=================

    }

}
