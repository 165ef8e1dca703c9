/*
 * Holds an integer clamped to valueMin..valueMax and shows exactly one object from refGameObject.
 * The shown object is picked by rescaling the value with MathFloat.Normalize and rounding the
 * result to an index. The byte and float entry points forward to the integer ones.
 */
using UnityEngine;
using soltaLix.Math;

namespace soltaLix.Tool
{
    public class RefGameObjectArray : MonoBehaviour {
        public int valueMin;
        public int valueMax;
        public int valueCurrent;

        /// <summary>
        /// Holds the index computed by SetInt, and Work is its only reader.
        /// </summary>
        private int valueNormal;

        public GameObject[] refGameObject;

        /// <summary>
        /// Applies the valueCurrent set in the inspector so the shown object matches it from the
        /// first frame.
        /// </summary>
        private void Start() {
            this.SetInt(valueCurrent);
        }

        private void Work() {
            for (int i = 0; i < refGameObject.Length; i++)
                refGameObject[i].SetActive(false);
            refGameObject[valueNormal].SetActive(true);
        }

        public void AddInt(int value) {
            SetInt(this.valueCurrent + value);
        }
        public void SetInt(int value) {
            // Clamping first stops AddInt from going past the range: with min 0, max 10 and
            // current 9, AddInt(5) stores 10.
            this.valueCurrent = Mathf.Clamp(value, valueMin, valueMax);
            var normalNumber = MathFloat.Normalize(0.0f, refGameObject.Length - 1, this.valueMin, this.valueMax, this.valueCurrent);
            this.valueNormal = Mathf.RoundToInt(normalNumber);
            Work();
        }

        public void AddByte(byte value) {
            this.AddInt(value);
        }
        public void SetByte(byte value) {
            this.SetInt(value);
        }

        public void AddFloat(float value) {
            // The cast truncates toward zero, so AddFloat(1.9f) adds 1 and AddFloat(-1.9f) adds
            // -1.
            this.AddInt((int)value);
        }
        public void SetFloat(float value) {
            this.SetInt((int) value);
        }
    }
}
