/*
 * Counts red-light violations for the locally owned car. An entry into "triggerLightRed" raises
 * MnProject.ins.redLight only when this trigger faces against the light trigger.
 */
using UnityEngine;
using soltaLix;
using soltaLix.xProject;

public class TriggerBody : MonoBehaviour {
    private RefBody refBody;
    private float valueDot;

    void Start() {
        refBody = transform.GetComponentInParent<RefBody>();

        if (!refBody)
            enabled = false;
    }

    private void OnTriggerEnter(Collider other) {
        // Unity still sends trigger messages to disabled components, so the guard from Start is
        // repeated here.
        if (!refBody)
            return;
        if (!refBody.isMine)
            return;

        valueDot = Vector3.Dot(other.transform.forward, transform.forward);

        if (other.gameObject.name == "triggerLightRed")
            OnLightRed();
        else
        if (other.gameObject.name == "triggerWay")
            OnTriggerWay();
    }

    private void OnLightRed() {
        // The forwards must differ by more than about 104 degrees (dot below -0.25) to count.
        if (valueDot > -0.25f)
            return;

        MnProject.ins.redLight++;
    }

    private void OnTriggerWay() {
    }
}
