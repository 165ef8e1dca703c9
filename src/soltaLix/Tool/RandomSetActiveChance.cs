/*
 * Turns each object in array on or off with its own random roll.
 */
using UnityEngine;

namespace soltaLix.Tool
{
    public class RandomSetActiveChance : MonoBehaviour {
        public GameObject[] array;
        public int chance = 25;
        public void Call() {
            for (int i = 0; i < array.Length; i++)
                array[i].SetActive(Random.Range(0, 100) > chance);
        }
    }
}
