/*
 * Clones one randomly picked prefab from array and attaches it as a child of this object.
 */
using UnityEngine;

namespace soltaLix.Tool
{
    public class RandomSpawnChild : MonoBehaviour {
        public GameObject[] array;

        public void Call() {
            // array must not be empty, because Random.Range(0, 0) returns 0 and indexing element 0
            // then fails.
            var clone = Instantiate(array[Random.Range(0, array.Length)], transform.position, transform.rotation);
            clone.transform.SetParent(transform);
            clone.transform.Reset();
        }
    }
}
