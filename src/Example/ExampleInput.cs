/*
 * Demo that each frame fills five bars with the "Jump" input at each stage: the MnInputMicrophone
 * and MnInputGyro readings, the raw hardware axis, the touch store's own value, and the merged
 * value MnInput publishes.
 */
namespace Example
{
    using UnityEngine;
    using UnityEngine.UI;
    using soltaLix;
    using soltaLix.xInput;

    // [ Pupose ] ========================================================================================
    // his script is for demo, serve as an example
    // ===================================================================================================

    public class ExampleInput : MonoBehaviour
    {
        public Image valueMicrophone;
        public Image valueGyro;
        public Image valueHardware;
        public Image valueTouch;
        public Image valueFinal;
        // [ loop ] ==============================================================
        private void Update()
        {
            this.valueMicrophone.fillAmount = Singleton<MnInputMicrophone>.ins.valueCurrent;
            this.valueGyro.fillAmount = Singleton<MnInputGyro>.ins.valueCurrent.y;
            // Halved, so a full press of 1 fills half the bar.
            this.valueHardware.fillAmount = Input.GetAxis("Jump") * 0.5f;
            this.valueTouch.fillAmount = Singleton<MnInputTouch>.ins.stringFloat.dictionary["Jump"].value_;
            // Reads MnInput's consumed value, so this bar only changes after a fixed step has run.
            this.valueFinal.fillAmount = MnInput.KeyGetValue("Jump");
        }
    }
}
