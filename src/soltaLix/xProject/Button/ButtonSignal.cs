/*
 * Works as a group of turn-signal buttons that share one static selection. Each button carries its
 * valueButton (-1, 1 or 2). Clicking a button selects its value, or clears the selection if it was
 * already chosen, and then sets the controller's indicators. Every instance then refreshes through
 * the static onRefresh, and only the selected button stays enabled to blink its refObject.
 */
namespace soltaLix.xProject.Button {
    using UnityEngine;

    public class ButtonSignal : MonoBehaviour {
        /// <summary>
        /// Starting from an empty lambda means onRefresh() never runs on a null delegate, even with
        /// no subscribers.
        /// </summary>
        private static System.Action onRefresh = () => { };

        private static int valueCurrent;
        public xEvent.EventInt onChange;

        [Space]
        public int valueButton;
        public GameObject refObject;

        private void Awake() {
            valueCurrent = 0;
            onRefresh += OnRefresh;
            OnRefresh();
        }

        private void OnDestroy() {
            onRefresh -= OnRefresh;
        }

        private void FixedUpdate() {
            // Only the selected button runs this, so only its refObject shows, and only while
            // indicatorTimer is below 0.5.
            refObject.SetActive(MnAvatar.ins.controller.indicatorTimer < 0.5f);
        }

        public void OnClick() {
            Work();
        }

        private void Work() {
            // If right (1) is selected, clicking left (-1) gives -1; clicking right again gives 0,
            // which turns the indicators off.
            if (valueCurrent != valueButton)
                valueCurrent = valueButton;
            else
                valueCurrent = 0;

            switch (valueCurrent) {
                case -1:
                    MnAvatar.ins.controller.indicatorsOn = RCC_CarControllerV3.IndicatorsOn.Left;
                    break;
                case 1:
                    MnAvatar.ins.controller.indicatorsOn = RCC_CarControllerV3.IndicatorsOn.Right;
                    break;
                case 2:
                    MnAvatar.ins.controller.indicatorsOn = RCC_CarControllerV3.IndicatorsOn.All;
                    break;
                // Value 0, or any value not listed, turns the indicators off.
                default:
                    MnAvatar.ins.controller.indicatorsOn = RCC_CarControllerV3.IndicatorsOn.Off;
                    break;
            }

            onRefresh();
        }

        private void OnRefresh() {
            onChange.Invoke(valueCurrent);
            // Hides every refObject; an unselected button is disabled at the next line, so it
            // stays hidden.
            refObject.SetActive(false);
            enabled = valueCurrent == valueButton;
        }
    }
}
