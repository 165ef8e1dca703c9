// Stand-in for UnityEngine (engine): Animator as state (parameters by name, IK goals) and the IK
// pass: each frame after Update, an enabled Animator whose controller has layers with IK Pass sends
// OnAnimatorIK(layerIndex) to the enabled scripts on its object, once per such layer. Nothing is
// animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

    /// <summary>An animator controller asset. The host names it and lists the layers that have IK Pass on.</summary>
    public class RuntimeAnimatorController : Object
    {
        [SerializeField] private int[] m_IKPassLayers = new int[0];

        public RuntimeAnimatorController(string name, params int[] ikPassLayers)
        {
            this.name = name;
            m_IKPassLayers = ikPassLayers ?? new int[0];
        }

        /// <summary>Host setting (not Unity API): indices of the layers with IK Pass enabled.</summary>
        public int[] ikPassLayers { get { return (int[])m_IKPassLayers.Clone(); } }
    }

    public class Animator : Behaviour, IFrameUpdate
    {
        private struct Goal
        {
            public Vector3 position;
            public float rotationWeight;
        }

        [SerializeField] private RuntimeAnimatorController m_Controller;

        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Goal[] goals = new Goal[4];
        private bool inIKPass;

        public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }

        // Unity accepts IK goals only inside OnAnimatorIK.
        private bool CheckIK()
        {
            if (inIKPass) return true;
            Debug.LogWarning("Setting and getting Body Position/Rotation, IK Goals, Lookat and BoneLocalRotation should only be done in OnAnimatorIK or OnStateIK");
            return false;
        }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { if (CheckIK()) goals[(int)goal].position = goalPosition; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { CheckIK(); }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { CheckIK(); }
        /// <summary>Weights are clamped to 0..1.</summary>
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { if (CheckIK()) goals[(int)goal].rotationWeight = Mathf.Clamp01(value); }

        // Readers: the last values set in the IK pass (readable by the host at any time).
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return goals[(int)goal].position; }
        public float GetIKRotationWeight(AvatarIKGoal goal) { return goals[(int)goal].rotationWeight; }

        void IFrameUpdate.FrameUpdate()
        {
            if (!isActiveAndEnabled || m_Controller == null) return;
            foreach (int layer in m_Controller.ikPassLayers)
            {
                inIKPass = true;
                try
                {
                    foreach (Component c in gameObject.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && !mb.destroyed && mb.isActiveAndEnabled)
                            Host.Call(mb, "OnAnimatorIK", layer);
                    }
                }
                finally { inIKPass = false; }
                if (!isActiveAndEnabled) return;
            }
        }
    }
}
