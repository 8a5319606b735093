/*
 * Pins one hand of an animated rig to a target transform during Unity's IK pass. Each pass,
 * ikActive chooses between full weight toward RightHandObj or LeftHandObj and zero weight, and
 * bIsRightHand chooses which hand is affected. HandControl turns ikActive on when a catch starts
 * and off when Bleeding runs.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add an Animator when this script is attached, so the lookup in
/// Start finds one.
/// </summary>
[RequireComponent(typeof (Animator))]
public class IKControl : MonoBehaviour 
{
    protected Animator animator;

    public bool ikActive;
    public Transform RightHandObj;
    public Transform LeftHandObj;

    public bool bIsRightHand = true;

	void Start () 
	{
        animator = GetComponent<Animator>();
	}
	
	void OnAnimatorIK()
	{
        if(animator)
        {
            //if the IK is active, set the position and rotation directly to the goal. 
            if(ikActive) 
            {
                if(bIsRightHand)
                {
                    // The weights are set before the null check on the target, so a missing
                    // RightHandObj still gives full weight but no new goal for this pass.
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);

                    if(RightHandObj != null)
                    {
                        animator.SetIKPosition(AvatarIKGoal.RightHand, RightHandObj.position);
                        animator.SetIKRotation(AvatarIKGoal.RightHand, RightHandObj.rotation);
                    }
                }
                else
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                    animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                    
                    if(LeftHandObj != null)
                    {
                        animator.SetIKPosition(AvatarIKGoal.LeftHand, LeftHandObj.position);
                        animator.SetIKRotation(AvatarIKGoal.LeftHand, LeftHandObj.rotation);
                    }
                }
            }else          
            {
                // Zero weight lets the animation alone drive the selected hand.
                if(bIsRightHand)  
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0); 
                }
                else
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
                    animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0); 
                }
            }
        }
	}
}
