/*
 * Keeps a list of the colliders touching this object's collider, fed by both collision and trigger
 * callbacks, and tells registered enter and exit listeners whenever one is added or removed. Awake
 * caches this object's Collider, which OnEnable and OnDisable then switch on and off. Disabling
 * also unwinds every contact from both sides: each partner's watcher drops this collider and this
 * watcher drops the partner, so exit listeners fire on both. Other colliders are expected to carry
 * a ColliderWatcher; one without is still tracked, only logged.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColliderWatcher : MonoBehaviour {

    Collider colliderSelf;

    /// <summary>
    /// Colliders in contact right now; AddColliderToList keeps each at most once.
    /// </summary>
    List<Collider> listColliderOther = new List<Collider>();
    
    public delegate void DelegateCollider(Collider colliderOther);
    
    /// <summary>
    /// Null until a listener is added; invoked with the other collider after the list changes.
    /// </summary>
    DelegateCollider OnEnterEventSender;
    DelegateCollider OnExitEventSender;

    void Awake() {
        colliderSelf = GetComponent<Collider>();

        if (colliderSelf != null) {
            // Only a solid collider whose rigidbody sits on another transform is reported;
            // triggers and colliders without a rigidbody pass silently.
            if (!colliderSelf.isTrigger && colliderSelf.attachedRigidbody != null) {
                if (colliderSelf.attachedRigidbody.transform != transform) {
                    Debug.Log("ERROR: The rigidbody, ColliderWatcher, and collider must all be attached to the same transform.  They cannot be nested");
                }
            }
        } else {
            Debug.Log("ERROR: No collider");
        }
    }

    public void OnCollisionEnter(Collision collisionOtherIn) {
        Debug.Log(gameObject.name + ".OnCollisionEnter");

        AddColliderToList(collisionOtherIn.collider);
    }

    public void OnCollisionExit(Collision collisionOtherIn) {
        Debug.Log(gameObject.name + ".OnCollisionExit");

        RemoveColliderFromList(collisionOtherIn.collider);
    }

    public void OnTriggerEnter(Collider colliderIn) {
        Debug.Log(gameObject.name + ".OnTriggerEnter");

        AddColliderToList(colliderIn);
    }

    public void OnTriggerExit(Collider colliderIn) {
        Debug.Log(gameObject.name + ".OnTriggerExit");

        RemoveColliderFromList(colliderIn);
    }
    /// <summary>
    /// A duplicate is logged and ignored without notifying; a new collider is added and announced
    /// even when it lacks a watcher.
    /// </summary>
    private void AddColliderToList(Collider colliderOtherIn) {
        if (!listColliderOther.Contains(colliderOtherIn)) {
            listColliderOther.Add(colliderOtherIn);

            ColliderWatcher colliderWatcherOther = colliderOtherIn.GetComponent<ColliderWatcher>();

            if (!colliderWatcherOther) {
                Debug.Log("ERROR: ColliderOther does not contain ColliderWatcher: " + colliderOtherIn.gameObject.name + " " + colliderOtherIn.transform.root.gameObject.name);
            }

            if (OnEnterEventSender != null) {
                OnEnterEventSender(colliderOtherIn);
            }
        } else {
            Debug.Log("ERROR: Already contains collider: Should never happen");
        }
    }

    /// <summary>
    /// Exit listeners hear only about a collider that was present, so a second removal of the same
    /// collider is just logged.
    /// </summary>
    private void RemoveColliderFromList(Collider colliderOtherIn) {
        if (listColliderOther.Contains(colliderOtherIn)) {
            listColliderOther.Remove(colliderOtherIn);
            Debug.Log(gameObject.name + ".RemoveCollider: newCount=" + listColliderOther.Count);

            if (OnExitEventSender != null) {
                OnExitEventSender(colliderOtherIn);
            }
        } else {
            Debug.Log("ERROR: List does not contain collider.  It cannot be removed.  Should never happen.");
        }
    }

    void OnEnable() {
        colliderSelf.enabled = true;
    }

    void OnDisable() {
        colliderSelf.enabled = false;

        //Properly remove all collisions, because nested OnEnable/Disable do not seem to work
        for (int i=listColliderOther.Count - 1 ; i>=0 ; i--) {
            // The loop runs from the end because RemoveColliderFromList shrinks the list on each
            // pass; the partner is told first so it stops holding this collider.
            ColliderWatcher colliderWatcherOtherTemp = FindColliderWatcher(listColliderOther[i]);

            if (colliderWatcherOtherTemp != null) {
                colliderWatcherOtherTemp.RemoveColliderFromList(colliderSelf);
            }
            RemoveColliderFromList(listColliderOther[i]);
        }
    }

    public void AddListenerEnter(DelegateCollider delegateColliderIn) {
        if (delegateColliderIn != null) {
            OnEnterEventSender += delegateColliderIn;
        } else {
            Debug.Log("ERROR: Null");
        }
    }

    public void AddListenerExit(DelegateCollider delegateColliderIn) {
        if (delegateColliderIn != null) {
            OnExitEventSender += delegateColliderIn;
        } else {
            Debug.Log("ERROR: Null");
        }
    }

    /// <summary>
    /// Logs and returns null when the collider is null or carries no watcher, so callers must check
    /// the result.
    /// </summary>
    private static ColliderWatcher FindColliderWatcher(Collider colliderIn) {
        if (colliderIn != null) {
            ColliderWatcher colliderWatcherTemp = colliderIn.GetComponent<ColliderWatcher>();

            if (colliderWatcherTemp == null) {
                Debug.Log("ERROR: No attached ColliderWatcher");
            }
            return colliderWatcherTemp;
        } else {
            Debug.Log("ERROR");
            return null;
        }
    }
}
