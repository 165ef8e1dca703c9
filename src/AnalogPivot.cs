/*
 * Drives a needle gauge: SetValue or SetRatio keeps value and ratio in step, then SetAngle rotates
 * pivot about Z and shows the whole-number value in an optional Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnalogPivot : MonoBehaviour {

    //=================
    public Vector2 valueRange;
    public Vector2 angleRange;

    public Transform pivot;
    public Text valueText;

    float curValue, curRatio, curAngle;

    //=================
    public void SetValue(float value) {
        this.curValue = value;
        // Only valueRange.y scales the ratio, and only the ratio is clamped: with y at 200, a
        // value of 300 gives ratio 1 but the text still reads 300.
        curRatio = Mathf.Clamp01(curValue / valueRange.y);

        SetAngle();
    }

    //=================
    public void SetRatio(float value) {
        this.curRatio = value;
        curValue = curRatio * valueRange.y;

        SetAngle();
    }

    //=================
    void SetAngle() {
        curAngle = Mathf.Lerp(angleRange.x, angleRange.y, curRatio);
        pivot.transform.localEulerAngles = new Vector3(0, 0, curAngle);

        SetText(curValue.ToString("F0"));
    }

    //=================
    void SetText(string value) { if (valueText) { valueText.text = value; } }

    //=================
}
