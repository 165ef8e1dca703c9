/*
 * Lets a caller fire the target button's onClick listeners without a pointer click.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix
{
    public class xButton : MonoBehaviour
    {
        public Button target;
        public void OnClick() { target.onClick.Invoke(); }
    }
}
