/*
 * Dashboard front end: speed, RPM and fuel go to their AnalogPivot gauges, gear goes to an
 * optional Text, and indicator icons are toggled by activating GameObjects; Awake resets
 * everything to a fixed start state.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleHud : MonoBehaviour {

    //=================
    public AnalogPivot AnalogSpeedPivot, AnalogRpmPivot, AnalogFuelPivot;
    public Text gearText;

    public GameObject[] iconSignals;
    public GameObject[] iconLights;
    public GameObject iconFuel, iconBelt;

    //=================
    void Awake() { ResetAll(); }

    //=================
    void ResetAll() {
        SetSpeed(0);
        SetRPM(0);
        SetGear(0);
        // A fuel value of 1 is not below 0.3, so the low-fuel icon starts hidden.
        SetFuel(1);

        // Signal ids 0 and 1 are used here, so iconSignals needs at least two entries.
        SetIconSignal(0, false);
        SetIconSignal(1, false);
        SetIconLight(0);
        SetIconBelt(true);
    }

    //=================
    public void SetSpeed(float value) { AnalogSpeedPivot.SetValue(value); }

    //=================
    public void SetRPM(float value) { AnalogRpmPivot.SetValue(value); }

    //=================
    public void SetRPMRatio(float value) { AnalogRpmPivot.SetRatio(value); }

    //=================
    public void SetGear(int value) { if (!gearText) { return; } gearText.text = value.ToString(); }

    //=================
    public void SetFuel(float value) { AnalogFuelPivot.SetValue(value); SetIconFuel(value < 0.3f); }

    //=================
    public void SetIconSignal(byte id, bool value) { iconSignals[id].SetActive(value); }

    //=================
    public void SetIconLight(byte id) {
        // Only one light icon stays active: all are hidden first, then the one at id is shown.
        foreach (GameObject icon in iconLights) { icon.SetActive(false); }
        iconLights[id].SetActive(true);
    }

    //=================
    public void SetIconFuel(bool value) { iconFuel.SetActive(value); }

    //=================
    public void SetIconBelt(bool value) { iconBelt.SetActive(value); }

    //=================
}
