/*
 * Holds the running player's per-run state in static fields (speed, coin totals, power-up flags,
 * camera values), plus the actions that change it through a singleton that is found or created on
 * demand. PlayerCoreBegin loads the role, resets state and caches PlayerControl and MainLogic.
 * PlayerControlerBegin must come after it, since it uses both to enable input and gravity and to
 * fetch the RunningController that shows coins and power-up sliders. Each Collect method ends any
 * running power-up, sets its flag and a duration in lastTime, then starts the StartCollectionCheck
 * coroutine, which counts the time down and ends every flagged mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.BaseModule;

public class PlayerCore : MonoBehaviour
{
    public const float MaxLeftPos = -2.2f;
    public const float MaxRightPos = 2.2f;
    public const float MaxFlyHight = 10.0f;
    public const float NormalSpeed = 20.0f;
    public const float MaxSpeed = 40.0f;
    public const float acceleratorSpeedPlus = 10.0f;
    public const float AttackDistance = 50f;

    public static PlayerBaseState lastState = PlayerBaseState.MIDDLE;
    public static PlayerBaseState currentState = PlayerBaseState.MIDDLE;

    public static PlayerState ActionState = PlayerState.RUN;

    public static GameObject Role;
    public static float RoleSpeed = NormalSpeed;
    /// <summary>
    /// ModifyRoleAnimationSpeed adds RoleSpeedStep / MaxSpeed per call, which is 1 / 40 = 0.025
    /// with these values.
    /// </summary>
    public static float RoleSpeedStep = 1.0f;

    /// <summary>
    /// Both totals are reset by InitPlayerState; the coin display always shows their sum.
    /// </summary>
    public static int TotalCoinValue = 0;
    public static int TotalKillCoinValue = 0;

    public static int iTotalKillNum = 0;

    public static bool isDouble = false;
    public static bool isMag = false;
    public static bool isUndead = false;
    public static bool isTitan = false;
    public static bool isFly = false;

    /// <summary>
    /// Seconds left on the current power-up timer. Each Collect method and ReviveUndead set it, and
    /// StartCollectionCheck decreases it every frame.
    /// </summary>
    public static float lastTime = 0.0f;

    public static int RunningDistance = 0;

    public static int PlayerReviveCount = 0;

    public static bool isAcceleration = false;

    public static bool isAttacking = false;
    public static bool isHitTitan = false;
    public static bool isAttackOver = false;
    public static float TempSpeed = 0f;

    /// <summary>
    /// PlayerDead picks the death sound from this value: 0 plays the male sound, 1 the female
    /// sound, and any other value plays none.
    /// </summary>
    public static float currentSex = 0f;

    //镜头控制
    public static float NearCameraDistance = 9f;
    public static float FarCameraDistance = 45f;

    public static bool isBeCatched = false;

    public static bool bIsRaid = false;

    //镜头使用的角度
    public static Quaternion ReviveCameraQuater = Quaternion.identity;

    public static PlayerCore m_instance;
    /// <summary>
    /// Searches the scene with FindObjectOfType on first use, or once the cached component has been
    /// destroyed, because a destroyed Unity object tests false. If none is found, it creates a new
    /// GameObject carrying the component.
    /// </summary>
    public static PlayerCore Instance
    {
        get
        {
            if (!m_instance)
            {
                m_instance = FindObjectOfType(typeof(PlayerCore)) as PlayerCore;

                if (!m_instance)
                {
                    GameObject obj = new GameObject("PlayerCore");
                    m_instance = obj.AddComponent(typeof(PlayerCore)) as PlayerCore;
                }
            }

            return m_instance;
        }
    }

    public static int RoleGridIndex;
    public static int RolePositionIndex;

    //杀死巨人奖励
    public static int KillTitanCoin = 10;

    //踢飞演员的倍数
    public static int KickAssActor = 1;

    //换装加成
    public static int ClothPlusRate = 0;


    private PlayerControl playerControl;
    private MainLogic mainLogic;
    private RunningController runningController;

    /// <summary>
    /// Smoke effect attached to the role's "ailun" child during fly mode or an escape. StartFlyMode
    /// and Escape create it only when it is null, so at most one exists.
    /// </summary>
    private GameObject Tail;
    // Use this for initialization
    void Start()
    {

    }
    public void PlayerCoreBegin()
    {
        Role = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Char, "Role");
        // The role starts at z equal to MaxSpeed, which is 40.
        Role.transform.position = new Vector3(0.0f, 0.0f, PlayerCore.MaxSpeed);
        InitPlayerState();

        playerControl = Role.GetComponent<PlayerControl>();

        playerControl.WearCloth();

        //设置摄像机目标
        Camera.main.GetComponent<SmoothFollow>().target = Role.transform.FindChild("CamTarget");

        mainLogic = GameObject.Find("MainLogic").GetComponent<MainLogic>();

        Animator[] animators = Role.GetComponentsInChildren<Animator>();
        foreach (Animator animator in animators)
        {
            // 0.9 is the base animator speed; SetNormalSpeedMode restores it and
            // ModifyRoleAnimationSpeed raises it toward 1.1.
            animator.speed = 0.9f;
        }

        // Normal time scale keeps Time.deltaTime-driven countdowns such as StartCollectionCheck at
        // real-time rate.
        Time.timeScale = 1f;

        isAcceleration = false;
        isAttacking = false;
        isHitTitan = false;
        isAttackOver = false;
        isBeCatched = false;
        bIsRaid = false;

        isDouble = false; 
        isMag = false; 
        isUndead = false; 
        isTitan = false;
        isFly = false; 
    }
    public void StartRun()
    {
        // Does nothing until PlayerCoreBegin has cached playerControl.
        if (playerControl != null)
        {
            playerControl.WearCloth();
            playerControl.StartRun();
        }
    }

    public void ExchangeCloth()
    {
        
    }

    /// <summary>
    /// Resets only the per-run counters and speed; PlayerCoreBegin clears the power-up and state
    /// flags.
    /// </summary>
    public void InitPlayerState()
    {
        PlayerCore.RoleSpeed = PlayerCore.NormalSpeed;
        TotalCoinValue = 0;
        TotalKillCoinValue = 0;
        RunningDistance = 0;
        PlayerReviveCount = 0;
        iTotalKillNum = 0;
    }

    public void PlayerControlerBegin()
    {
        playerControl.SetToucher();
        PlayerCore.Instance.EnableGravity(true);
        // runningController is assigned only here, so the coin and slider updates that check it
        // for null are skipped until this runs.
        runningController = mainLogic.getController("RunningController").GetComponent<RunningController>();

        ReviveCameraQuater = Camera.main.transform.rotation;
    }

    public void CollectCoin(int CoinValue)
    {
        TotalCoinValue += CoinValue;
        // The coin effect only spawns above a GraphMemSize of LEVEL_2, which spares low-memory
        // devices the particles.
        if (GameManager.Instance.GraphMemSize > GraphicMemSize.LEVEL_2)
        {
            // Random.Range with int arguments yields 0 to 359, so each coin burst is spun to a
            // different angle around -Z.
            float angle = Random.Range(0, 360);
            addEffect("CoinEatting", Role.transform, Role.GetComponent<CharacterController>().center, Vector3.one, Quaternion.AngleAxis(angle, Vector3.back));
        }
        PlayerMyself.GetMe().EarnMoney(CoinValue);
        SoundManager.Instance.PlaySound("Coin", false, true, 1.0f);
        if (runningController != null)
        {
            runningController.DisplayCoinNum(TotalCoinValue + TotalKillCoinValue);
        }
    }

    public void CollectDouble()
    {
        // Ending the previous power-up first keeps one mode and one timer coroutine running at a
        // time.
        CancelPreCollection();

        isDouble = true;
        
		addGUIEffect ("PropEatting");
        
        //持续时间
        lastTime = PlayerMyself.GetMe().DoubleOriginTime + PlayerMyself.GetMe().DoubleLevel * PlayerMyself.GetMe().OriginTime;
        SoundManager.Instance.PlaySound("Collection", false, true, 1.0f);
        if (runningController != null)
        {
            runningController.ActiveStateSlider(ColliderStyle.DOUBLE_TYPE);
        }
        // The coroutine is started by name so that StopCoroutine with the same string, in
        // CancelPreCollection and ReviveUndead, can stop it.
        StartCoroutine("StartCollectionCheck");
    }

    public void CollectMag()
    {
        CancelPreCollection();

        isMag = true;

		addGUIEffect ("PropEatting");

        //持续时间
        lastTime = PlayerMyself.GetMe().MagnetOriginTime + PlayerMyself.GetMe().Magnetlevel * PlayerMyself.GetMe().OriginTime;
        SoundManager.Instance.PlaySound("Collection", false, true, 1.0f);
        if (runningController != null)
        {
            runningController.ActiveStateSlider(ColliderStyle.MAGNET_TYPE);
        }
        StartCoroutine("StartCollectionCheck");
    }

    public void CollectFly()
    {
		CancelPreCollection ();
       
		isFly = true;

		addGUIEffect ("PropEatting");

        //持续时间
        lastTime = PlayerMyself.GetMe().NitrogenOriginTime + PlayerMyself.GetMe().NitrogenLevel * PlayerMyself.GetMe().OriginTime;
		SoundManager.Instance.PlaySound ("Collection", false, true, 1.0f);
		if (runningController != null) {
			runningController.ActiveStateSlider (ColliderStyle.FLY_MODE);
		}
		StartCoroutine ("StartCollectionCheck");
		// Started after the timer; it switches the role into flight and attaches the smoke tail.
		StartFlyMode ();
    }

    public void CollectUndead()
    {
		CancelPreCollection ();
		isUndead = true;

		addGUIEffect ("PropEatting");

        //持续时间
        lastTime = PlayerMyself.GetMe().UndeadOriginTime + PlayerMyself.GetMe().UndeadLevel * PlayerMyself.GetMe().OriginTime;
        SoundManager.Instance.PlaySound("Collection", false, true, 1.0f);
        if (runningController != null)
        {
            runningController.ActiveStateSlider(ColliderStyle.UNDEAD_TYPE);
        }
        StartCoroutine("StartCollectionCheck");
        // The undead ground is turned on before the role's own undead mode starts.
        mainLogic.OperateUndeadGround(true);
		StartUndeadMode ();
    }

    /// <summary>
    /// Grants invincibility for time seconds after a revive without calling CancelPreCollection, so
    /// flags such as isMag stay set and are cleared together with isUndead when the new timer ends.
    /// Passing false for hasReviveEffect skips the visual effect only.
    /// </summary>
    public void ReviveUndead(float time, bool hasReviveEffect = true)
    {
        isUndead = true;
        lastTime = time;
        // One timer runs at a time: one still running for a power-up is replaced by this one,
        // which ends that power-up with the invincibility.
        StopCoroutine("StartCollectionCheck");
        StartCoroutine("StartCollectionCheck");
        if (playerControl != null && hasReviveEffect)
        {
            playerControl.StartReviveEffect(time);
        }

        mainLogic.OperateUndeadGround(true);
    }

    public void CollectTitan()
    {
		CancelPreCollection ();
        isTitan = true;

		addGUIEffect ("PropEatting");

        //持续时间
        lastTime = PlayerMyself.GetMe().TitanOriginTime;
        if (runningController != null)
        {
            runningController.ActiveStateSlider(ColliderStyle.TITAN_TYPE);
        }
        StartCoroutine("StartCollectionCheck");
		StartTitanMode ();
    }

    public void AcceleratorActive()
    {
        // The flag is set even when playerControl is not yet cached.
        PlayerCore.isAcceleration = true;
        if (playerControl != null)
        {
            playerControl.StartAcceleration(0.5f);
        }
    }

    public void PlayerDead()
    {
        if (playerControl != null)
        {
            playerControl.DisableToucher();
        }
        // Outside guide mode, the revive prompt opens after a 0.5 s Invoke; in guide mode the
        // player is revived at once with no prompt or sound.
        if (!GameManager.Instance.isGuideMode())
        {
            Invoke("OpenReviveLater", 0.5f);
            if (PlayerCore.currentSex == 0)
            {
                SoundManager.Instance.PlaySound("MaleDeath", false, false, 1.0f);
            }
            else if (PlayerCore.currentSex == 1)
            {
                SoundManager.Instance.PlaySound("FemaleDeath", false, false, 1.0f);
            }
        }
        else
        {
            Revive();
        }
        Debug.Log("Dead");
    }

    void OpenReviveLater()
    {
        // Opens the revive prompt with false as its flag, whereas PlayerCatched passes true.
        mainLogic.OpenRevive(LanguageManager.GetWords(700),false);
    }

    public void PlayerCatched()
    {
        if (!GameManager.Instance.isGuideMode())
        {
            mainLogic.OpenRevive(LanguageManager.GetWords(701),true);
        }
        else
        {
            // In guide mode the player breaks free at once, as a paid catch does.
            Raid();
        }    
    }

    public void PlayerBeEat()
    {
        // An undead player can't be caught; otherwise the catch flag is set and touch input stops.
        if (playerControl != null && !isUndead)
        {
            isBeCatched = true;
            playerControl.DisableToucher();
        }
    }

    public void PlayerPunch( bool bleftPunch)
    {
        if (playerControl != null)
        {
            playerControl.TitanPunch(bleftPunch);
        }
    }
    /// <summary>
    /// Counts lastTime down by frame time and feeds the remaining fraction to the slider: with 10 s
    /// in total and 2.5 s left, it shows 0.25. The loop stops once 0.01 s or less remains, then
    /// ends each mode whose flag is still set.
    /// </summary>
    IEnumerator StartCollectionCheck()
    {
        Debug.Log("totalTime:" + lastTime);
        float totalTime = lastTime;
        // A zero duration is only logged. The loop then never runs because lastTime is not above
        // 0.01, so the division below never sees a zero total.
        if (totalTime == 0)
        {
            Debug.LogError("totalTime == 0!");
        }
        while (lastTime >0.01f)
        {
            float currentValue = lastTime / totalTime;
            if (runningController != null)
            {
                runningController.DisplayStateSlide(currentValue);
            }
            lastTime -= Time.deltaTime;
            yield return null;
        }
        if (isDouble)
        {
            isDouble = false;
            runningController.UnActiveStateSlider();
        }

        if (isMag)
        {
            isMag = false;
            runningController.UnActiveStateSlider();
        }

        if (isFly)
        {
            isFly = false;
            EndFlyMode();
            runningController.UnActiveStateSlider();
        }

        if (isUndead)
        {
            isUndead = false;
            mainLogic.FadeOutUndeadGround();
            runningController.UnActiveStateSlider();
            EndUndeadMode();
        }

        if (isTitan)
        {
            runningController.UnActiveStateSlider();
            EndTitanMode();
        }
        yield return null;
    }

    void CancelPreCollection()
    {
        // Each mode still on is ended as the timer's end would end it. Titan mode's end grants a
        // short invincibility, which is ended here as well.
        if (isDouble || isMag || isFly || isUndead || isTitan)
        {
            if (isTitan)
            {
                EndTitanMode();
            }
            isDouble = false;
            isMag = false;
            if (isFly)
            {
                isFly = false;
                EndFlyMode();
            }
            if (isUndead)
            {
                isUndead = false;
                mainLogic.FadeOutUndeadGround();
                EndUndeadMode();
            }
            // Stopping the timer keeps the modes ended here from being ended a second time when it
            // would have expired.
            StopCoroutine("StartCollectionCheck");
        } 
    }

    void StartFlyMode()
    {
        if (playerControl != null)
        {
            playerControl.StartFly();
            
            if (Tail == null)
            {
                // The smoke sits under the role's "ailun" child, 1.38 up and turned 180 degrees
                // about Y; Escape creates the same effect.
                Tail = addEffect("Smoke", Role.transform.FindChild("ailun"), new Vector3(0.0f, 1.38f, 0.0f), Vector3.one, Quaternion.AngleAxis(180, Vector3.up));
            }
        }
    }

    void EndFlyMode()
    {
        if (playerControl != null)
        {
            // The tail is removed only when playerControl exists, the same condition under which
            // it was created.
            playerControl.EndFly();
           
            if (Tail != null)
            {
                Destroy(Tail);
                Tail = null;
            }
        }
    }

	void StartUndeadMode()
	{
		if (playerControl != null)
		{
			playerControl.StartUndead();
		}
	}

	void EndUndeadMode()
	{
		if (playerControl != null)
		{
			playerControl.EndUndead();
		}
	}

	void StartTitanMode()
	{
		if (playerControl != null)
		{
			playerControl.StartTitan();
		}
	}

	void EndTitanMode()
	{
		if (playerControl != null)
		{
			playerControl.EndTitan();
		}
	}

    public void Revive()
    {
        if (playerControl != null)
        {
            playerControl.ReviveProcess();
            playerControl.SetToucher();
            PlayerCore.Instance.EnableGravity(true);
        }
    }

    /// <summary>
    /// Only flags bIsRaid, which PlayerCoreBegin clears at the start of each run.
    /// </summary>
    public void Raid()
    {
        if (playerControl != null)
        {
            PlayerCore.bIsRaid = true;
        }
    }

    public void Escape()
    {
        if (playerControl != null)
        {
            if (Tail == null)
            {
                Tail = addEffect("Smoke", Role.transform.FindChild("ailun"), new Vector3(0.0f, 1.38f, 0.0f), Vector3.one, Quaternion.AngleAxis(180, Vector3.up));
            }
            // The smoke and zero-gravity phase of an escape last half a second; fly mode keeps
            // its own until it ends.
            if (!isFly)
            {
                // OnShotTail restores gravity and removes the smoke. In fly mode, EndFlyMode
                // removes the smoke instead when the timer ends.
                Invoke("OnShotTail", 0.5f);
            }
        }
    }

    public void OnShotTail()
    {
        EnableGravity(true);
        if (Tail != null)
        {
            Destroy(Tail);
            Tail = null;
        }
    }

    public void FallDown()
    {
        if (playerControl != null)
        {
            playerControl.PlayerFallDown();
        }
    }

    /// <summary>
    /// Turning gravity on sets its strength to NormalSpeed (20); turning it off sets zero. Both do
    /// nothing before playerControl is cached.
    /// </summary>
    public void EnableGravity(bool isEnable)
    {
        if (isEnable)
        {
            if (playerControl != null)
            {
                playerControl.gravity = PlayerCore.NormalSpeed;
            }
        }
        else
        {
            if (playerControl != null)
            {
                playerControl.gravity = 0.0f;
            }
        }
    }
   
    public void ShowCoinReward()
    {
		if(runningController)
        	runningController.ShowCoinReward(PlayerCore.KillTitanCoin);
        // The kill is counted even when no running controller is present to show the reward.
        iTotalKillNum++;
    }
    
    /// <summary>
    /// Loads an effect from the Effect resources and places it in parent's local space. It returns
    /// the effect so the caller can keep it, as Tail does, or destroy it.
    /// </summary>
    public GameObject addEffect(string effectName, Transform parent, Vector3 position, Vector3 scale, Quaternion rotation)
    {
        GameObject effect = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Effect, effectName);
        effect.transform.parent = parent;
        effect.transform.localPosition = position;
        effect.transform.localScale = scale;
        effect.transform.localRotation = rotation;
        return effect;
    }

	/// <summary>
	/// The effect is centred under the object tagged UIRoot at unit scale, keeping the rotation it
	/// loaded with.
	/// </summary>
	private void addGUIEffect(string effectName)
	{
		GameObject effect = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Effect, effectName);
		effect.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localScale = Vector3.one;
	}

    public void ModifyRoleAnimationSpeed()
    {
        Animator[] animators = Role.GetComponentsInChildren<Animator>();
        foreach (Animator animator in animators)
        {
            if (animator.speed < 1.1f)
            {
                // Each call adds 0.025 while speed is below 1.1, so from 0.9 about eight calls
                // reach 1.1. Float rounding can leave it just over or under that limit.
                animator.speed += RoleSpeedStep / PlayerCore.MaxSpeed;
            }
        }
    }

    public void DecreaseRoleAnimationSpeed(float DeltaSpeed)
    {
        Animator[] animators = Role.GetComponentsInChildren<Animator>();
        foreach (Animator animator in animators)
        {
            // Subtraction stops once speed reaches zero or less, but one step can overshoot. For
            // example, 0.9 with DeltaSpeed 0.4 goes to 0.5, then 0.1, then -0.3, after which
            // further calls leave it unchanged.
            if (animator.speed > 0f)
            {
                animator.speed -= DeltaSpeed;
            }
        }
    }

    public void SetRoleAnimationSpeed(float ToSpeed)
    {
        Animator[] animators = Role.GetComponentsInChildren<Animator>();
        foreach (Animator animator in animators)
        {
            animator.speed = ToSpeed;
        }
    }

    public void SetNormalSpeedMode()
    {
        // Restores both the 0.9 animator base set in PlayerCoreBegin and the movement speed.
        Animator[] animators = Role.GetComponentsInChildren<Animator>();
        foreach (Animator animator in animators)
        {
            animator.speed = 0.9f;
        }
        PlayerCore.RoleSpeed = PlayerCore.NormalSpeed;
    }

    public void OnHitActor(int CoinBase)
    {
        Debug.Log("OnHitActor");
        // The reward is CoinBase times KickAssActor, for example 5 × 1 = 5. It is credited to the
        // player and added to the run total without the coin effect or sound that CollectCoin
        // plays.
        int TotalCoin = CoinBase * PlayerCore.KickAssActor;
        PlayerMyself.GetMe().EarnMoney(TotalCoin);
        TotalCoinValue += TotalCoin;
        if (runningController != null)
        {
            runningController.DisplayCoinNum(TotalCoinValue + TotalKillCoinValue);
        }
    }
}
