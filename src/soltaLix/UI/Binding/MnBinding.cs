/*
 * For bindings that opt in with isDepth, keeps a list in registration order in which the newest
 * binding for each axisName and pressIf pair is the only one marked isFront; UIBinding adds itself
 * on enable and removes itself on disable.
 */
using System.Collections.Generic;
using UnityEngine;

namespace soltaLix.UI.Binding {
    public static class MnBinding {

        //=================
        public static List<UIBinding> bindingList = new List<UIBinding>();

        //=================
        public static void Add(UIBinding binding) {
            if (!binding.isDepth) { return; }

            if (bindingList.Count > 0) {
                // Scanning from the end finds the newest matching entry, which is the only one
                // still in front, so one change and a break are enough.
                for (int i = bindingList.Count - 1; i > -1; i--) {
                    if (bindingList[i].axisName != binding.axisName) { continue; }
                    if (bindingList[i].pressIf != binding.pressIf) { continue; }
                    bindingList[i].isFront = false;
                    break;
                }
            }

            bindingList.Add(binding);
            binding.isFront = true;
        }

        //=================
        public static void Remove(UIBinding binding) {
            if (!binding.isDepth) { return; }

            bindingList.Remove(binding);
            binding.isFront = false;

            // Hands the front back to the newest remaining match; with A then B on one axis,
            // disabling B makes A front again.
            if (bindingList.Count > 0) {
                for (int i = bindingList.Count - 1; i > -1; i--) {
                    if (bindingList[i].axisName != binding.axisName) { continue; }
                    if (bindingList[i].pressIf != binding.pressIf) { continue; }
                    bindingList[i].isFront = true;
                    break;
                }
            }
        }

        //=================
    }

}
