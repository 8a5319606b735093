using UnityEngine;

/// <summary>
/// Animation events call these handlers by name, so the method names must match the events in the
/// clips, spelling included.
/// </summary>
public class AnimationMessage : MonoBehaviour {

    /// <summary>
    /// These flags are static, so every instance shares one value.
    /// </summary>
    public static bool isSliding = false;
    public static bool isAnimationFinished = true;

    // Use this for initialization
    void Start()
    {
      
    }

	// Update is called once per frame
	void Update () {
	
	}



    //AnimationEvent handler,if the player shift-right finished..
    public void OnShiftRightFinished()
    {
        // Every shift and steer handler sets this same flag.
        isAnimationFinished = true;
    }

    //AnimationEvent handler,if the player shift-left finished..
    public void OnShiftLeftFinished()
    {
        isAnimationFinished = true;
    }

    //AnimationEvent handler,if the player steer-left finished..
    public void OnStreerLeftFinished()
    {
        isAnimationFinished = true;
    }

    //AnimationEvent handler,if the player steer-right finished..
    public void OnStreerRightFinished()
    {
        isAnimationFinished = true;
    }

    //AnimationEvent handler,if the player slide finished ..the capsule collider should regain!!
    public void OnSlideAnimationFinished()
    {
        isSliding = false;
    }

    public void OnAttackAniamtionFinished()
    {
        PlayerCore.isAttackOver = true;
    }

    public void OnLeftStep()
    {
        // Expects PlayerControl on the parent of the animated object. Steps without one there do
        // nothing.
        PlayerControl playerControl = transform.parent.GetComponent<PlayerControl>();
        if (playerControl)
        {
            // Passing isNeedRestart as true restarts a loaded step sound instead of stacking
            // another copy.
            SoundManager.Instance.PlaySound("LeftStep", false,true);
            // The step sound always plays, but foot effects play only when GraphMemSize is above
            // LEVEL_2. Each step first stops the other foot's effect.
            if (GameManager.Instance.GraphMemSize > GraphicMemSize.LEVEL_2)
            {
                playerControl.RightFoot.Stop();
                playerControl.leftFoot.Play();
            }
        }
    }

    public void OnRightStep()
    {
        PlayerControl playerControl = transform.parent.GetComponent<PlayerControl>();
        if (playerControl)
        {
            SoundManager.Instance.PlaySound("RightStep", false,true);
            if (GameManager.Instance.GraphMemSize > GraphicMemSize.LEVEL_2)
            {
                playerControl.leftFoot.Stop();
                playerControl.RightFoot.Play();
            }
        }
    }

    public void OnTitanLeftStep()
    {
        // Titan handlers also look on the parent and skip silently when the component is missing.
        TitanControl titanControl = transform.parent.GetComponent<TitanControl>();
        if (titanControl)
        {
            titanControl.PlayLeftStepEffect();
        }
    }

    public void OnTitanRightStep()
    {
        TitanControl titanControl = transform.parent.GetComponent<TitanControl>();
        if (titanControl)
        {
            titanControl.PlayRightStepEffect();
        }
    }

    public void OnCoinRewardFinished()
    {
        RunningController runningController = transform.parent.GetComponent<RunningController>();
        if (runningController)
        {
            runningController.AddCoinReward();
        }
    }

    public void OnTryCatchFinished()
    {
        TitanControl titanControl = transform.parent.GetComponent<TitanControl>();
        if (titanControl)
        {
            titanControl.CatchingCalculate();
        }
    }

    public void OnKnockFinished()
    {
        TitanControl titanControl = transform.parent.GetComponent<TitanControl>();
        if (titanControl)
        {
            titanControl.StartKnockAniamtion();
        }
    }

    public void OnCatchFinished()
    {
        TitanControl titanControl = transform.parent.GetComponent<TitanControl>();
        if (titanControl)
        {
            titanControl.CatchPlayerFinished();
        }
    }
}
