/*
 * Spawns the player's car at this spawner's pose. It passes the saved body's builder data to the
 * spawned BuilderData, builds it, and then hands the car to MnAvatar.
 */
namespace soltaLix.xProject {
    using UnityEngine;

    public class SpawnClientAvatar : MonoBehaviour {
        public GameObject prefab;

        public void Call() {
            GameObject avatar = Instantiate(prefab, transform.position, transform.rotation);

            var builder = avatar.GetComponent<Builder.BuilderData>();
            builder.stringByte = MnSave.ins.asset.BodyCurrent.GetBuilderData();
            builder.TryBuildBase();

            // This also marks the new body as mine before Unity runs its Start.
            MnAvatar.ins.SetAvatar(avatar);
        }
    }
}
