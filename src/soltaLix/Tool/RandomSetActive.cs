/*
 * Leaves exactly one randomly chosen entry of array active.
 */
using UnityEngine;

namespace soltaLix.Tool
{
    public class RandomSetActive : MonoBehaviour {
        public GameObject[] array;

        public void Call() {
            for (int i = 0; i < array.Length; i++)
                array[i].SetActive(false);
            // The integer Random.Range excludes its upper bound, so the index stays inside array.
            array[Random.Range(0, array.Length)].SetActive(true);
        }
    }
}
