/*
 * Holds a body-choice button's slot index, image, lock and selection icons, and the body asset it
 * shows.
 */
using UnityEngine;
using UnityEngine.UI;
using soltaLix;
using soltaLix.xProject;
using soltaLix.AssetClass;

namespace soltaLix.xProject
{
    public class ButtonBody : MonoBehaviour
    {
        [HideInInspector]
        public int index;

        public Image image;
        public GameObject iconLock;
        public GameObject iconSelection;

        [HideInInspector]
        public AssetBody asset;
    }
}
