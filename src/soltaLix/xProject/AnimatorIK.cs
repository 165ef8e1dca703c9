/*
 * Poses an animated character's hands and feet onto scene transforms during Unity's IK pass. Start
 * caches the Animator, and each IK callback then sets a weight and a target for every limb, with
 * one weight shared by all four.
 */
namespace soltaLix.xProject
{
	using UnityEngine;

	public class AnimatorIK : MonoBehaviour
	{
		private Animator animator;

		public Transform[] handPoints;

		public Transform[] footPoints;

		/// <summary>
		/// This one weight is used for position and rotation on all four goals, feet included. At 0
		/// the animated pose is left alone, and at 1 the limb moves fully onto its target.
		/// </summary>
		public float handsReach = 1f;

		private void Start()
		{
			this.animator = base.GetComponent<Animator>();
		}

		/// <summary>
		/// Unity calls this once for each layer that has IK enabled, so the same targets are
		/// applied again on every such layer.
		/// </summary>
		private void OnAnimatorIK(int layerIndex)
		{
			this.SetHands();
			this.SetFoots();
		}

		private void SetHands()
		{
			this.animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, this.handsReach);
			this.animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, this.handsReach);
			this.animator.SetIKPositionWeight(AvatarIKGoal.RightHand, this.handsReach);
			this.animator.SetIKRotationWeight(AvatarIKGoal.RightHand, this.handsReach);
			
			// Index 0 is the left hand and index 1 the right, so handPoints needs at least two
			// entries.
			this.animator.SetIKPosition(AvatarIKGoal.LeftHand, this.handPoints[0].position);
			this.animator.SetIKRotation(AvatarIKGoal.LeftHand, this.handPoints[0].rotation);

			this.animator.SetIKPosition(AvatarIKGoal.RightHand, this.handPoints[1].position);
			this.animator.SetIKRotation(AvatarIKGoal.RightHand, this.handPoints[1].rotation);
		}

		private void SetFoots()
		{
			this.animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, this.handsReach);
			this.animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, this.handsReach);
			this.animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, this.handsReach);
			this.animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, this.handsReach);

			// footPoints follows the same order: 0 is the left foot and 1 the right.
			this.animator.SetIKPosition(AvatarIKGoal.LeftFoot, this.footPoints[0].position);
			this.animator.SetIKRotation(AvatarIKGoal.LeftFoot, this.footPoints[0].rotation);
			
			this.animator.SetIKPosition(AvatarIKGoal.RightFoot, this.footPoints[1].position);
			this.animator.SetIKRotation(AvatarIKGoal.RightFoot, this.footPoints[1].rotation);
		}
	}
}
