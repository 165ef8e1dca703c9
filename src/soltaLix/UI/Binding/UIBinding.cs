/*
 * Base for input bindings: each names an input axis and a PressIf rule, and when isDepth is set it
 * registers with MnBinding on enable and leaves on disable, so stacked bindings on one axis yield
 * to the newest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace soltaLix.UI.Binding {
    public class UIBinding : MonoBehaviour {

        //=================
        public string axisName;

        public PressIf pressIf;

        public bool isDepth;

        [HideInInspector] public float axisValue;
        [HideInInspector] public bool pressed;

        protected PointerEventData pointer;

        [HideInInspector] public bool isFront = true;

        //=================
        private void Awake() { }

        //=================
        private void OnEnable() {
            MnBinding.Add(this);
            pointer = new PointerEventData(EventSystem.current);
        }

        //=================
        private void OnDisable() { MnBinding.Remove(this); }

        //=================
    }

}
