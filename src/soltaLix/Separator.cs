/*
 * A Unity property attribute that holds a label string, which is empty when no name is given.
 */
using UnityEngine;

namespace soltaLix {

    public class Separator : PropertyAttribute {
        public string name;

        public Separator() {
            name = string.Empty;
        }

        public Separator(string name) {
            this.name = name;
        }
    }
}
