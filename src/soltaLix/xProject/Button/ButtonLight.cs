/*
 * Cycles the avatar's headlights through off, low beam and high beam. The state is static, so
 * every instance shares it. Each click sets the controller's flags and then calls the static
 * onRefresh, so every live instance raises onChange with the same value.
 */
namespace soltaLix.xProject.Button {
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class ButtonLight : MonoBehaviour, IPointerClickHandler {
        private static System.Action onRefresh = () => { };

        private static int valueCurrent;
        public xEvent.EventInt onChange;

        private void Start() {
            // Each instance that starts resets the shared state to 0 without changing the
            // controller's lights.
            valueCurrent = 0;
            onRefresh += OnRefresh;
            OnRefresh();
        }

        private void OnDestroy() {
            onRefresh -= OnRefresh;
        }

        public void OnPointerClick(PointerEventData eventData) {
            Work();
        }

        private void Work() {
            valueCurrent++;
            // The value wraps from 3 back to 0, so the order is 0 → 1 → 2 → 0.
            valueCurrent = (int)Mathf.Repeat(valueCurrent, 3);

            MnAvatar.ins.controller.lowBeamHeadLightsOn = valueCurrent == 1;
            MnAvatar.ins.controller.highBeamHeadLightsOn = valueCurrent == 2;

            onRefresh();
        }

        private void OnRefresh() {
            onChange.Invoke(valueCurrent);
        }
    }
}
