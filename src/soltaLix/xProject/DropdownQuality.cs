/*
 * Two-way binding between the Dropdown on this GameObject and the MnQuality singleton: user
 * selections are pushed through SetValue, while enabling or MnQuality.onChange copies valueCurrent
 * back into the dropdown.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace soltaLix.xProject
{
    [System.Obsolete("Use OnKeyValue Class")]
    public class DropdownQuality : MonoBehaviour
    {
        private Dropdown dropdown;

        private void Awake()
        {
            dropdown = GetComponent<Dropdown>();
            dropdown.onValueChanged.AddListener(OnValueChanged);
        }

        private void Start()
        {
            MnQuality.onChange += Refresh;
        }

        private void OnEnable()
        {
            Refresh();
        }

        private void OnDestroy()
        {
            MnQuality.onChange -= Refresh;
        }

        private void Refresh()
        {
            // Setting value can raise onValueChanged, which then calls SetValue with that same
            // value.
            dropdown.value = Singleton<MnQuality>.ins.valueCurrent;
        }

        private void OnValueChanged(int value)
        {
            Singleton<MnQuality>.ins.SetValue(value);
        }
    }
}
