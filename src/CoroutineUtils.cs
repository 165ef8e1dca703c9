/*
 * Offers a coroutine that waits the given real seconds, unaffected by time scale, checking at the
 * end of each frame.
 */
using UnityEngine;
using System.Collections;

public class CoroutineUtils : MonoBehaviour {

    public static IEnumerator WaitForUnscaledSeconds(float time) {

        float targetTime = Time.realtimeSinceStartup + time;
        while (Time.realtimeSinceStartup < targetTime) {

            yield return new WaitForEndOfFrame();
        }
    }
}
