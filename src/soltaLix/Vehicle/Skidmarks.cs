using UnityEngine;

namespace soltaLix.Vehicle {
    /// <summary>
    /// Keeps the skidmarks of every wheel in one ring of maxMarks sections; when full, the oldest
    /// is overwritten. Each wheel passes back the index it got, so its sections link into a trail.
    /// </summary>
    public class Skidmarks : Singleton<Skidmarks> {
        /// <summary>
        /// One point of a trail: where it lies, its two edges and how dark it is.
        /// </summary>
        public class MarkSection {
            public Vector3 pos;
            public Vector3 normal;
            public Vector3 posl;
            public Vector3 posr;
            public float intensity;
            /// <summary>
            /// The section before this one in its trail, -1 at a trail's start.
            /// </summary>
            public int lastIndex;
        }

        public int maxMarks = 1024;
        public float markWidth = 0.275f;
        /// <summary>
        /// Lifts a mark along the ground normal so it does not sink into the surface.
        /// </summary>
        public float groundOffset = 0.02f;
        /// <summary>
        /// A new section closer than this to the wheel's last one is not added.
        /// </summary>
        public float minDistance = 0.1f;

        [System.NonSerialized]
        public MarkSection[] marks;
        /// <summary>
        /// The slot the next section goes into.
        /// </summary>
        [System.NonSerialized]
        public int markIndex;
        /// <summary>
        /// How many slots hold a section, at most maxMarks.
        /// </summary>
        [System.NonSerialized]
        public int markCount;

        protected override void Awake() {
            base.Awake();
            marks = new MarkSection[maxMarks];
        }

        /// <summary>
        /// Returns the index to pass back on the wheel's next call. An intensity of zero or less
        /// ends the trail and returns -1; intensity above 1 counts as 1. While the wheel stays
        /// within minDistance of its last section, that section's index comes back unchanged.
        /// </summary>
        public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex) {
            if (intensity <= 0f) {
                return -1;
            }
            if (intensity > 1f) {
                intensity = 1f;
            }

            Vector3 lifted = pos + normal * groundOffset;
            MarkSection last = null;
            if (lastIndex >= 0 && lastIndex < marks.Length) {
                last = marks[lastIndex];
            }
            if (last == null) {
                lastIndex = -1;
            } else if ((lifted - last.pos).sqrMagnitude < minDistance * minDistance) {
                return lastIndex;
            }

            MarkSection section = new MarkSection();
            section.pos = lifted;
            section.normal = normal;
            section.intensity = intensity;
            section.lastIndex = lastIndex;

            if (last != null) {
                // The edges lie across the direction of travel, half the width on each side.
                Vector3 dir = section.pos - last.pos;
                Vector3 side = Vector3.Cross(dir, normal).normalized * markWidth * 0.5f;
                section.posl = section.pos + side;
                section.posr = section.pos - side;
                if (last.lastIndex == -1) {
                    // A trail's first section learns its direction from the second.
                    last.posl = last.pos + side;
                    last.posr = last.pos - side;
                }
            } else {
                section.posl = section.pos;
                section.posr = section.pos;
            }

            int index = markIndex;
            marks[index] = section;
            markIndex = (markIndex + 1) % marks.Length;
            if (markCount < marks.Length) {
                markCount++;
            }
            return index;
        }
    }
}
