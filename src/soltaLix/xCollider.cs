/*
 * Keeps a list of other xCollider components in contact, fed by trigger and collision enter and
 * exit and filtered by name or tag. It raises onCollider with true or false whenever one is added
 * or removed. On disable it makes each peer drop it and drops each peer itself, so both sides see
 * a matching exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace soltaLix
{
    public class xCollider : MonoBehaviour
    {
        public string[] otherName;
        public string[] otherTag;

        /// <summary>
        /// Last other that passed the filter, whether it was entering or leaving.
        /// </summary>
        public xCollider targetOther;

        public List<xCollider> list = new List<xCollider>();
        public Action<xCollider, bool> onCollider = (a, b) => { };

        void OnTriggerEnter(Collider value) { OnCollider(value.GetComponent<xCollider>(), true); }
        void OnTriggerExit(Collider value) { OnCollider(value.GetComponent<xCollider>(), false); }

        void OnCollisionEnter(Collision value) { OnCollider(value.transform.GetComponent<xCollider>(), true); }
        void OnCollisionExit(Collision value) { OnCollider(value.transform.GetComponent<xCollider>(), false); }

        void OnDisable()
        {
            // The peer's own filter decides whether it drops this one.
            for (int i = 0; i < list.Count; i++) { list[i].OnCollider(this, false); }
                // Removing entries while looping over the list would shift it, so the exits are
                // sent from a copy.
                xCollider[] peers = new xCollider[list.Count];
            list.CopyTo(peers);
            for (int i = 0; i < peers.Length; i++) { OnCollider(peers[i], false); }
            peers = null;
        }

        void OnCollider(xCollider other, bool status)
        {
            if (!IsValid(other))
            {
                return;
            }

            targetOther = other;

            if (status)
            {
                // A repeated enter for a listed other changes nothing and fires no event; an exit
                // for one that is not listed does the same.
                if (list.Contains(other))
                {
                    return;
                }
                list.Add(other);
                onCollider(other, status);
            }
            else
            {
                if (!list.Contains(other))
                {
                    return;
                }
                list.Remove(other);
                onCollider(other, status);
            }
        }

        bool IsValid(xCollider other)
        {
            // A missing xCollider or a destroyed one is rejected here.
            if (!other)
            {
                return false;
            }

            // With both filters empty any other is accepted; otherwise a name match or a tag match
            // is enough.
            if (otherName.Length == 0 && otherTag.Length == 0)
            {
                return true;
            }

            for (int i = 0; i < otherName.Length; i++)
            {
                if (other.gameObject.name == otherName[i])
                {
                    return true;
                }
            }

            for (int i = 0; i < otherTag.Length; i++)
            {
                if (other.gameObject.tag == otherTag[i])
                {
                    return true;
                }
            }
            return false;
        }
    }
}
