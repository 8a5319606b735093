/*
 * While isStartPunch is true, each frame pulls the left or right hand toward punchTarget;
 * PunchControl clears the flag when a punch reaches the face.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class TargetControl : MonoBehaviour {

    protected Animator animator;

    public Transform punchTarget;

    public bool isStartPunch = false;

    public bool isFromLeft = true;

    // Use this for initialization
    void Start () 
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (animator && isStartPunch)
        {
            if (isFromLeft)
            {
                // The mask weights only position y and z, ignoring x and rotation; matching runs
                // from 0.208 to 0.561 normalized time.
                animator.MatchTarget(punchTarget.position, punchTarget.rotation, AvatarTarget.LeftHand, new MatchTargetWeightMask(new Vector3(0, 1, 1), 0f), 208.0f / 1000, 561.0f / 1000);
            }
            else
            {
                animator.MatchTarget(punchTarget.position, punchTarget.rotation, AvatarTarget.RightHand, new MatchTargetWeightMask(new Vector3(0, 1, 1), 0f), 208.0f / 1000, 561.0f / 1000);
            }
        }
    }
}
