/*
 * Holds an Animator reference and adds no behaviour of its own.
 */
using UnityEngine;

namespace soltaLix
{
    public class xAnimator : MonoBehaviour
    {
        public Animator target;
    }
}
