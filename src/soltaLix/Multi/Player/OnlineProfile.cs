/*
 * Player profile whose custom serialization stores and restores only score; index, isMine, rank
 * and onRefresh are left out.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.Events;
using soltaLix.Serialization.Generic;

namespace soltaLix.Multi.Player {
    [Serializable]
    public class OnlineProfile: ISerializable {
        /// <summary>
        /// Defaults to an empty delegate so Refresh can invoke it without a null check.
        /// </summary>
        public System.Action onRefresh = () => {};

        // on current
        public byte index;
        public bool isMine;

        // on custom
        public float score;
        public byte rank;
        public OnlineProfile() { }

		public OnlineProfile(SerializationInfo info, StreamingContext context) {
            TryGetValue.TryGetFloat(info, nameof(score), ref score);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue(nameof(score), score);
        }

        public void Refresh() {
            onRefresh();
        }
    }
}
