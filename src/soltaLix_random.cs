/*
 * Keeps a UI element over a world object: pair's position goes through the main camera to viewport
 * space, then back out through the UI camera held by the MnFloatingUI singleton, in LateUpdate
 * while isMoving.
 */
using UnityEngine;

public class FloatingElementUI : MonoBehaviour {
    public Transform pair;
    public bool isMoving = true;

    void Start() {
        Reposition();
    }

    void LateUpdate() {
        if (isMoving) {
            Reposition();
        }
    }

    void Reposition() {
        Vector3 vp = Camera.main.WorldToViewportPoint(pair.position);
        vp = MnFloatingUI.ins.UICamera.ViewportToWorldPoint(vp);
        transform.position = vp;
    }


}
public class MnFloatingUI : MonoBehaviour {
    static MnFloatingUI _ins;

    public static MnFloatingUI ins {
        get {
            // Unity's null check also catches a destroyed instance, so the scene is searched
            // again.
            if (_ins == null) {
                _ins = FindObjectOfType<MnFloatingUI>();
            }
            return _ins;
        }
    }

    public Camera UICamera;
}
public class AchievementShow : MonoBehaviour {
}
