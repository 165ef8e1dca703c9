/*
 * Component type with no members, in the builders namespace.
 */
namespace soltaLix.Builders {
    using UnityEngine;

    public class BodyRefs : MonoBehaviour {
    }
}
