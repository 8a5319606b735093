using UnityEngine;

/// <summary>
/// Yes/No popup shared by the revive prompt (ReviveMessage) and the novice prompt (GuideMessage).
/// The novice prompt hands the answer to buttonFun; the revive prompt handles it here.
/// </summary>
public class CommonMessage : MonoBehaviour {

	public const int ReviveBaseCost = 500;			//复活基础消耗

	public delegate void ButtonFun(bool isYes);
	public ButtonFun buttonFun;

	public UILabel TextLabel;			//提示内容
	public UILabel CostLabel;			//复活消耗

	public bool bIsPayForCatched = false;		//被巨人抓住时付费挣脱

	private int reviveCost = 0;

	void Start () {
		// No Escape while the popup is up; Close gives it back.
		GameManager.Instance.DisableControl ();
	}

	/// <summary>
	/// The price rises with every paid revive of the run: 500, 1000, 1500 ...
	/// </summary>
	public void InitCost()
	{
		reviveCost = ReviveBaseCost * (PlayerCore.PlayerReviveCount + 1);
		CostLabel.text = reviveCost.ToString ();
	}

	//InformControllerMessage
	public void OnYesClick()
	{
		if (buttonFun != null)
		{
			buttonFun (true);
		}
		else
		{
			// Without enough coins the popup stays open, so the player can still answer No.
			if (PlayerMyself.GetMe ().Money < reviveCost)
			{
				TipsManager.ShowMessageTipsByID (1);
				return;
			}
			PlayerMyself.GetMe ().CostMoney (reviveCost);
			PlayerCore.PlayerReviveCount++;
			GameManager.Instance.ContinueGame ();
			if (bIsPayForCatched)
			{
				//挣脱巨人
				PlayerCore.Instance.Raid ();
			}
			else
			{
				PlayerCore.Instance.Revive ();
			}
		}
		Close ();
	}

	//InformControllerMessage
	public void OnNoClick()
	{
		if (buttonFun != null)
		{
			buttonFun (false);
		}
		else
		{
			// The game resumes first so the window animations can play.
			GameManager.Instance.ContinueGame ();
			GameObject.Find ("MainLogic").GetComponent<MainLogic> ().OpenResultWindow ();
		}
		Close ();
	}

	private void Close()
	{
		GameManager.Instance.EnableControl ();
		Destroy (gameObject);
	}
}
