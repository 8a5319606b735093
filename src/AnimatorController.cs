using UnityEngine;

public class AnimatorController : MonoBehaviour {

    protected Animator animator;

	// Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// To set Animation's speed
    /// </summary>
    public void SetAnimationSpeed(float Speed)
    {
        if (animator && Speed >= 0)
        {
            animator.speed = Speed;
        }
    }


    /// <summary>
    /// To modify Animation's Speed
    /// </summary>
    public void ModifyAnimationSpeed(float SpeedStep)
    {
        // A stopped animator (speed 0) stays stopped here. Only SetAnimationSpeed can restart it.
        if (animator && animator.speed > 0)
        {
            animator.speed += SpeedStep;
        }
    }

}
