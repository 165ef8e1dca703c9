/*
 * Sets the float parameter named key on animator to the value passed to Set, for example from a
 * slider's event.
 */
using UnityEngine;

namespace soltaLix {
    public class AnimatorSetFloat : MonoBehaviour {

        //=================
        public Animator animator;

        public string key;

        //=================
        public void Set(float value) { animator.SetFloat(key, value); }

        //=================

    }

}
