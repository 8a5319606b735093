/*
 * Runs the five-day sign-in window. InitController greys every slot, and Start fills each slot's
 * day and reward from the sign config table, then asks GameManager for the current time while
 * showing a waiting tip. Once the time arrives, the window compares it with the player's last
 * login to keep or reset the streak in signDays. It then marks past slots as claimed and makes the
 * next slot clickable. A click pays that slot's reward, records the login and advances the streak.
 * If the time request fails, an error tip is shown and closing it returns to the main window.
 */
using UnityEngine;
using System;

public class SignController : BaseController<MainLogic> {

    public static Color LightColor = new Color(1f, 1f, 0.35f, 1f);
    /// <summary>
    /// DarkColor is exactly half of LightColor in each colour channel, and is used for slots that
    /// are not yet reachable.
    /// </summary>
    public static Color DarkColor = new Color (0.5f, 0.5f, 0.175f, 1f);
    public GameObject[] signInfoList;
    public UILabel PlayerCoin;

    //正确的年份跟日数用这里的参数来记录，这样签到才不会作假。
    int nNowYear;
    /// <summary>
    /// Both stay 0 until OnGetTimeFinished runs. Click handlers are attached only after that, so
    /// OnSignClick always sees real values.
    /// </summary>
    int nNowDay;

    //Control the UI of the SignWindow
    public override  void InitController () {
        base.InitController ();        
        foreach (GameObject signInfo in signInfoList)
        {
            SetSignInfoState(signInfo, false, false);
        }
    }

    // Use this for initialization
    void Start () {        
        PlayerCoin.text = "" + PlayerMyself.GetMe().Money;
        // Reads config IDs 1 to 5 into slots 0 to 4, so signInfoList needs at least five entries.
        for (int i = 1; i != 6; ++i )
        {
            JaldeLio.Table.Tab_SignConfig signConfig;
            signConfig = JaldeLio.Table.TableManager.GetSignConfigByID(i);
            signInfoList[i-1].transform.FindChild("Day").GetComponent<UILabel>().text = "" + i;
            signInfoList[i-1].transform.FindChild("CoinNumber").GetComponent<UILabel>().text = "" + signConfig.Reward;
        }

        // The window waits for a time result; OnGetTimeFinished or OnGetTimeFailed continues from
        // here.
        GameManager.Instance.GetNowTime(OnGetTimeFinished, OnGetTimeFailed);

        TipsManager.ShowMessageTipsByID(8);
    }  

    void OnGetTimeFailed()
    {
        TipsManager.removeTimeoutFunction();
        // The failure tip closes through OnCloseClick, which leaves for the main window.
        TipsManager.ShowMessageTipsByID(7, null, OnCloseClick);        
    }

    void OnGetTimeFinished(System.DateTime realTime)
    {         
        TipsManager.removeTimeoutFunction();
        TipsManager.removeMessage();

        //当拿到正确的UTC时间时，才可以执行签到的代码。
        nNowYear = realTime.Year;
        nNowDay = realTime.DayOfYear;

        // Last login in the previous year keeps the streak only for a Jan 1 login after Dec 31
        // (day 365 or 366); any other gap resets it.
        if (nNowYear - PlayerMyself.GetMe().LastLoginYear == 1)
        {
            if (nNowDay == 1 && 
                (PlayerMyself.GetMe().LastLoginTime.DayOfYear == 365 || PlayerMyself.GetMe().LastLoginTime.DayOfYear == 366))
            {
                
            }
            else
            {
                PlayerMyself.GetMe().signDays = 0;
            }
        }
        else if (nNowYear - PlayerMyself.GetMe().LastLoginYear > 1 ||
            nNowYear - PlayerMyself.GetMe().LastLoginYear <= -1)
        {
            PlayerMyself.GetMe().signDays = 0;
        }
        else if (nNowDay - PlayerMyself.GetMe().LastLoginTime.DayOfYear > 1 ||
            nNowDay - PlayerMyself.GetMe().LastLoginTime.DayOfYear <= -1)
        {
            PlayerMyself.GetMe().signDays = 0;
        }
        else if (nNowDay - PlayerMyself.GetMe().LastLoginTime.DayOfYear == 1)
        {
            //nothing to do
        }

        // Capped so that the clickable slot is at most the fifth (index 4). A streak of 7 still
        // offers slot 4.
        int signIndex = PlayerMyself.GetMe().signDays > 4 ? 4 : PlayerMyself.GetMe().signDays;
                
        // Already signed today: slots up to signDays-1 (at most the fifth) show as claimed; with
        // signDays 0 the loop runs zero times.
        if (nNowYear == PlayerMyself.GetMe().LastLoginYear && nNowDay == PlayerMyself.GetMe().LastLoginTime.DayOfYear)
        {            
            signIndex = (PlayerMyself.GetMe().signDays > 5 ? 5 : PlayerMyself.GetMe().signDays) - 1;

            for (int i = 0; i != signIndex + 1; ++i)
            {
                SetSignInfoState(signInfoList[i], true, true);
            }
        }
        else
        {
            
            // With signDays 2, slots 0 and 1 show as claimed and slot 2 becomes clickable; with 0,
            // only slot 0 is offered.
            for (int i = 0; i != signIndex + 1; ++i)
            {
                if (i == signIndex)
                {
                    SetSignInfoState(signInfoList[i], false, true);
                    UIEventListener.Get(signInfoList[i]).onClick += OnSignClick;
                }
                else
                {
                    SetSignInfoState(signInfoList[i], true, true);
                }
            }
        }        
    }

    private void OnSignClick(GameObject go)
    {
        // This is the same "signed today" test used when the window opened, so a click after
        // claiming pays nothing.
        if (nNowYear == PlayerMyself.GetMe().LastLoginYear && nNowDay == PlayerMyself.GetMe().LastLoginTime.DayOfYear)
        {
            return;
        }
        // The amount comes from the label that Start filled from the reward config.
        int nCoin = int.Parse(go.transform.FindChild("CoinNumber").GetComponent<UILabel>().text);
        PlayerMyself.GetMe().EarnMoney(nCoin);

        SetSignInfoState(go, true, true);        

        // Records the login before the streak is incremented, so the next opening compares against
        // this claim.
        PlayerMyself.GetMe().SetLastLoginTime();

        PlayerMyself.GetMe().signDays++;       

        UpdateCoinInfo();
    }

    private void SetSignInfoState(GameObject signInfo ,bool isSigned, bool isSignEnabled)
    {
        // An enabled slot is lit, and its State sprite shows claimed or unclaimed. A disabled slot
        // is greyed and its State icon is hidden.
        if (isSignEnabled)
        {
            signInfo.transform.FindChild("CoinIcon").GetComponent<UISprite>().color = Color.white;
            signInfo.transform.FindChild("CoinNumber").GetComponent<UILabel>().color = LightColor;
            signInfo.transform.FindChild("Content").GetComponent<UILabel>().color = LightColor;
            signInfo.transform.FindChild("Day").GetComponent<UILabel>().color = LightColor;
            signInfo.transform.FindChild("SignBG").GetComponent<UISprite>().color = Color.white;
            signInfo.transform.FindChild("State").gameObject.SetActive(true);
            
            if (isSigned)
            {
                //已领取
                signInfo.transform.FindChild("State").GetComponent<UISprite>().spriteName = "yilingqu";
            }
            else
            {
                //未领取
                signInfo.transform.FindChild("State").GetComponent<UISprite>().spriteName = "weilingqu";
            }
                        
        }
        else
        {
            signInfo.transform.FindChild("CoinIcon").GetComponent<UISprite>().color = Color.gray;
            signInfo.transform.FindChild("CoinNumber").GetComponent<UILabel>().color = DarkColor;
            signInfo.transform.FindChild("Content").GetComponent<UILabel>().color = DarkColor;
            signInfo.transform.FindChild("Day").GetComponent<UILabel>().color = DarkColor;
            signInfo.transform.FindChild("SignBG").GetComponent<UISprite>().color = Color.gray;            
            signInfo.transform.FindChild("State").gameObject.SetActive(false);            
        }
    }

    public void OnCloseClick()
    {        
        mainLogic.OpenMainWindow();
    }

    public void OnAddMoneyClick()
    {
        mainLogic.OpenPaymentWindow();
    }

    private void UpdateCoinInfo()
    {
        PlayerCoin.text = "" + PlayerMyself.GetMe().Money;
    }

	void Update () {
        
    }
}
