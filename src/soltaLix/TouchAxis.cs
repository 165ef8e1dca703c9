/*
 * Component whose only method, Start, has an empty body, so it does nothing.
 */
using UnityEngine;

namespace soltaLix {
    public class TouchAxis : MonoBehaviour {

        //=================
        void Start() {}

        //=================
    }

}
