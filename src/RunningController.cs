/*
 * Runs the in-run HUD: Start starts the scene and player run through mainLogic, and OnEnable
 * starts a loop that refreshes the distance label. The coin counter is tinted red on each pickup
 * and fades back to white in Update. The three power buttons take money, start a cooldown overlay
 * and trigger the matching PlayerCore effect. A coin reward is shown in two steps: ShowCoinReward
 * stores the amount, and AddCoinReward later adds it to the totals.
 */
using UnityEngine;
using System.Collections;

public class RunningController : BaseController<MainLogic> {

	public UILabel DistanceValue;			//  跑酷界面距离
	public UILabel CoinValue;				//   跑酷界面硬币总数
	/// <summary>
	/// Cached in Start, so DisplayCoinNum relies on Start having run.
	/// </summary>
	private GameObject CoinValueObj;		//  能触发动画的收集硬币数值
	public const int undeadCost = 400;                   //不死消耗
    public const float undeadCDTime = 20f;                  //不死CD
    public const int magnetCost = 300;                   //吸铁消耗
    public const float magnetCDTime = 15f;                  //吸铁CD
    public const int doubleCost = 500;                   //双倍消耗
    public const float doubleCDTime = 30f;                  //双倍CD
	public GameObject StateSlider;			//  加状态槽的地方
	public GameObject CoinReward;			//  存硬币信息的地方
	public GameObject MagnetButton;			//  吸铁滑块显示
	public GameObject PowerButton;			//  不死滑块显示
	public GameObject DoubleButton;			//  双倍滑块显示


	public Color currentCoinColor = Color.white;					                //  当前的硬币颜色


	/// <summary>
	/// Holds the amount from ShowCoinReward until AddCoinReward uses it; it is 0 once that amount
	/// has been added.
	/// </summary>
	private int tempCoinNum;															//  即将加到硬币上的值的临时保存
	
	public override  void InitController () {
		base.InitController ();
	}
	// Use this for initialization
	void Start () {
		mainLogic.StartSceneLogic ();
		mainLogic.StartPlayerRun ();
		StateSlider.SetActive (false);
		CoinValueObj = CoinValue.gameObject;
	}

	void OnEnable() {
		// Unity calls OnEnable before Start, so this loop only reads PlayerCore and DistanceValue,
		// not fields that Start sets.
		StartCoroutine( StartValueCheck() );
	}
	
	public void OnPauseClick () {
		mainLogic.OpenPauseWindow();
		GameManager.Instance.PauseGame();
	}

	//  显示距离与硬币数量的信息
    IEnumerator StartValueCheck() {
		while (true) {
			// Reads the distance from PlayerCore every 0.01 s; the loop never ends on its own.
			DistanceValue.text = PlayerCore.RunningDistance.ToString() + "M";
			yield return new WaitForSeconds(.01f);
		}

	}

	//  显示硬币值
	public void DisplayCoinNum(int coinValue) {
		CoinValueObj.animation.PlayQueued("CoinIncrease" , QueueMode.PlayNow);		// 设置硬币加动画

		//  硬币值设置成 (1~255，0，0)渐变
		if(currentCoinColor.g > 0) {
			currentCoinColor += new Color(0,-0.1f,-0.1f);
		}
		CoinValue.text = coinValue.ToString();

	}
	//  当玩家拿到属性3秒延时活动某能力时打开能力slider
	public void ActiveStateSlider(ColliderStyle colliderStyle){
		StateSlider .SetActive (true);
        switch (colliderStyle)
        {
            case ColliderStyle.MAGNET_TYPE:
                // Each branch only swaps the icon sprite. A style not listed keeps whatever icon
                // the slider last had.
                StateSlider.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "mag";
                break;
            case ColliderStyle.DOUBLE_TYPE:
                StateSlider.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "doublecoin";
                break;
            case ColliderStyle.FLY_MODE:
                StateSlider.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "fly";
                break;
            case ColliderStyle.TITAN_TYPE:
                StateSlider.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "3-4";
                break;
            case ColliderStyle.UNDEAD_TYPE:
                StateSlider.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "wudi";
                break;
        }
    }

	//  当玩家完成3秒时间的属性时，隐藏slider
	public void UnActiveStateSlider() {
		StateSlider .SetActive (false);
	}

	//  设置滑块的值
	public void DisplayStateSlide(float slideValue) {
		// The value is passed straight to the UISlider, which takes 0 to 1.
		StateSlider.GetComponent<UISlider>().value = slideValue;
	}

	public void OnPowerClick () {
		// A purchase needs enough money and the effect not already active. The cooldown overlay
		// does not itself block later clicks.
		if (PlayerMyself.GetMe().Money >= undeadCost && !PlayerCore.isUndead)
        {
            PlayerMyself.GetMe().CostMoney(undeadCost);
            StartCoroutine(CoolDownTimer(PowerButton, undeadCDTime));
            PlayerCore.Instance.CollectUndead();
        }
	}
	public void OnMagnetClick () {
		if (PlayerMyself.GetMe().Money >= magnetCost && !PlayerCore.isMag)
        {
            PlayerMyself.GetMe().CostMoney(magnetCost);
            StartCoroutine(CoolDownTimer(MagnetButton, magnetCDTime));
            PlayerCore.Instance.CollectMag();
        }
	}
	public void OnDoubleClick () {
		if (PlayerMyself.GetMe().Money >= doubleCost && !PlayerCore.isDouble)
        {
            PlayerMyself.GetMe().CostMoney(doubleCost);
            StartCoroutine(CoolDownTimer(DoubleButton, doubleCDTime));
            PlayerCore.Instance.CollectDouble();
        }
	}
    IEnumerator CoolDownTimer (GameObject gm, float CDTime) {
        UISprite coolDownFill = gm.transform.FindChild("Overlay").GetComponent<UISprite>();
        // Only a Filled sprite is reset to empty. Any other type starts from its current
        // fillAmount.
        if (coolDownFill.type == UISprite.Type.Filled)
        {
            coolDownFill.fillAmount = 0;
        }
        // For example, with the 15 s magnet cooldown at 60 fps, each frame adds about 0.0011, so
        // the loop takes about 900 frames.
        while (coolDownFill.fillAmount < 1)
        {
            // Fill step is the frame's share of CDTime, so the bar fills in CDTime seconds at any
            // frame rate.
            coolDownFill.fillAmount += Time.deltaTime / CDTime;
            yield return null;
        }
        yield return null;

    }

	//  显示硬币盒动画，给玩家显示硬币获得数值
	public void ShowCoinReward(int num) {
		CoinReward.GetComponent<UILabel>().text = num.ToString ();
		// The player's money is credited here at once; the HUD totals change only when
		// AddCoinReward runs.
		PlayerMyself.GetMe().EarnMoney(num);
		tempCoinNum = num;
		CoinReward.animation.Play ();
		CoinReward.SetActive (true);
	}

	//  由动画关键帧调用硬币加的值
	public void AddCoinReward(){
		PlayerCore.TotalKillCoinValue += tempCoinNum;
		// The label shows collected coins plus reward coins, so both PlayerCore totals must stay
		// in step with this sum.
		int tempvalue = PlayerCore.TotalCoinValue+ PlayerCore.TotalKillCoinValue;
		CoinValue.text = tempvalue.ToString ();
		SoundManager.Instance.PlaySound ("Coin" , false , true , 1);

		// Cleared so that a repeated keyframe call adds nothing more.
		tempCoinNum = 0;
		CoinReward.SetActive (false);


	}



	void Update () {
		// Raises green and blue by 0.007 per frame while green is below 1. A fully red counter
		// takes about 143 frames to return to white.
		if(currentCoinColor.g < 1) {
			currentCoinColor += new Color(0,0.007f,0.007f);
		}
		CoinValue.color = currentCoinColor;
	}
}
