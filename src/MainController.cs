/*
 * Drives the main menu. It sorts all gift config rows into a per-weekday duty gift map and lists
 * of activity and limited gifts, then asks GameManager for the current time on each enable. The
 * time callback picks the day's duty gift and keeps, replaces or first chooses the rotating gift,
 * whose ID, start ticks and duration persist on PlayerMyself. It then starts a countdown that asks
 * for the time again at zero. A failed time request disables both gift buttons and shows network
 * tips.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Game.DataModule;

public class MainController : BaseController <MainLogic>{

	public GameObject ActivityGift;
	public GameObject LimitGift;
	public GameObject DutyGift;
	/// <summary>
	/// Keyed by DayOfWeek, so a duty_time of 0 means Sunday and 6 means Saturday.
	/// </summary>
	public Dictionary<DayOfWeek, GiftData> DutyGiftDataDic;
	public List<GiftData> ActivityDataList;
	public List<GiftData> LimitDataList;

	[HideInInspector]
	public TimeSpan remainTime;
	public UILabel RemainTimeText;

	public GameObject RemainTip;

	public GameObject LeftNetworkTips;
	public GameObject RightNetworkTips;

	/// <summary>
	/// Set once a time callback has found a duty gift for the day; OnEnable uses it to keep the
	/// duty button enabled before the new time arrives.
	/// </summary>
	private bool isDutyGiftInited = false;

	[HideInInspector]
	public int currentGiftID = -1;
	[HideInInspector]
	public int currentDutyGiftID = -1;
	
	
	// Use this for initialization
	public override void InitController ()
	{
		base.InitController ();

		DutyGiftDataDic = new Dictionary<DayOfWeek, GiftData>();
		ActivityDataList = new List<GiftData>();
		LimitDataList = new List<GiftData>();
		InitGiftData();

	}
	
	void InitGiftData()
	{
		Hashtable GiftHashtable = JaldeLio.Table.TableManager.GetGiftConfig();
		foreach(DictionaryEntry pair in GiftHashtable)
		{		
			GiftData temp_giftData = new GiftData((int)pair.Key);
			switch (temp_giftData.gift_type) {
			case GiftType.DUTY_GIFT:
				if(temp_giftData.duty_time != -1)
				{
					// Each weekday can hold only one duty gift: a second row with the same
					// duty_time makes Add throw. Rows with duty_time -1 are never offered as duty
					// gifts.
					DutyGiftDataDic.Add((DayOfWeek)temp_giftData.duty_time, temp_giftData);
				}
				break;
			case GiftType.ACTIVITY_GIFT:
				ActivityDataList.Add(temp_giftData);
				break;
			case GiftType.LIMIT_GIFT:
				LimitDataList.Add(temp_giftData);
				break;
			}
		}	
	}
	
	void OnEnable()
	{
		ActivityGift.GetComponent<UIButton>().isEnabled = true;
		if(!isDutyGiftInited)
			DutyGift.GetComponent<UIButton>().isEnabled = false;
		else
			DutyGift.GetComponent<UIButton>().isEnabled = true;
		GameManager.Instance.GetNowTime(OnGetTimeFinished, OnGetTimeFailed);
	}

	void OnGetTimeFailed()
	{
		LimitGift.SetActive(false);
		ActivityGift.SetActive(true);
		ActivityGift.GetComponent<UIButton>().isEnabled = false;
		RemainTip.SetActive(false);
		RemainTimeText.text = string.Empty;

		LeftNetworkTips.SetActive(true);

		DutyGift.GetComponent<UIButton>().isEnabled = false;
		RightNetworkTips.SetActive(true);
	}

	void OnGetTimeFinished(DateTime dateTime)
	{
		// The time answer can arrive after the menu has closed; in that case nothing is changed.
		if(!gameObject.activeSelf)
			return;
		GiftData gift_data;
		if(DutyGiftDataDic.TryGetValue(dateTime.DayOfWeek, out gift_data))
		{
			currentDutyGiftID = gift_data.giftID;

			RightNetworkTips.SetActive(false);
			DutyGift.GetComponent<UIButton>().isEnabled = true;
			isDutyGiftInited = true;
		}
		
		// GiftOpenTime stores DateTime ticks, so elapsed time is the server time minus the saved
		// start.
		DateTime oldTime = new DateTime(PlayerMyself.GetMe().GiftOpenTime);
		TimeSpan spanTime = dateTime - oldTime;

		LeftNetworkTips.SetActive(false);
		RemainTip.SetActive(true);
		// With no gift shown before, 800 of the 1000 equally likely values pick an activity gift,
		// so activity gifts come up 80% of the time and limited gifts 20%.
		if (PlayerMyself.GetMe().LastGiftID == -1) {
			
			bool isActivityGift = UnityEngine.Random.Range (0, 1000) < 800;

			if(isActivityGift)
			{
				int ran_index = UnityEngine.Random.Range (0, ActivityDataList.Count);
				currentGiftID = ActivityDataList[ran_index].giftID;
				PlayerMyself.GetMe().LastGiftID = currentGiftID;
				PlayerMyself.GetMe().GiftOpenTime = dateTime.Ticks;
				// Unity's integer Random.Range excludes its upper bound, so min_time 2 and
				// max_time 5 give a duration of 2, 3 or 4; activity durations count in days,
				// limited ones in hours.
				PlayerMyself.GetMe().GiftLastTime = UnityEngine.Random.Range (ActivityDataList[ran_index].min_time, ActivityDataList[ran_index].max_time);
				
				LimitGift.SetActive(false);
				ActivityGift.SetActive(true);

				// The four-argument TimeSpan is days, hours, minutes, seconds; the three-argument
				// one for a limited gift is hours, minutes, seconds.
				remainTime =  new TimeSpan(PlayerMyself.GetMe().GiftLastTime, 0, 0, 0);
			}
			else
			{
				int ran_index = UnityEngine.Random.Range (0, LimitDataList.Count);
				currentGiftID = LimitDataList[ran_index].giftID;
				PlayerMyself.GetMe().LastGiftID = currentGiftID;
				PlayerMyself.GetMe().GiftOpenTime = dateTime.Ticks;
				PlayerMyself.GetMe().GiftLastTime = UnityEngine.Random.Range (LimitDataList[ran_index].min_time, LimitDataList[ran_index].max_time);
				
				LimitGift.SetActive(true);
				ActivityGift.SetActive(false);
				
				remainTime =  new TimeSpan(PlayerMyself.GetMe().GiftLastTime, 0, 0);
			}
		}else {	
			JaldeLio.Table.Tab_GiftConfig lastGiftConfig = JaldeLio.Table.TableManager.GetGiftConfigByID(PlayerMyself.GetMe().LastGiftID);
			// An activity gift expires by days elapsed and is then redrawn with the same 80/20
			// split. A limited gift expires by hours elapsed and is always followed by an activity
			// gift.
			if(lastGiftConfig.DisType == (int)GiftType.ACTIVITY_GIFT)
			{
				if(spanTime.TotalDays >= PlayerMyself.GetMe().GiftLastTime)
				{
					bool isActivityGift = UnityEngine.Random.Range (0, 1000) < 800;
					
					if(isActivityGift)
					{
						int ran_index = UnityEngine.Random.Range (0, ActivityDataList.Count);
						currentGiftID = ActivityDataList[ran_index].giftID;
						PlayerMyself.GetMe().LastGiftID = currentGiftID;
						PlayerMyself.GetMe().GiftOpenTime = dateTime.Ticks;
						PlayerMyself.GetMe().GiftLastTime = UnityEngine.Random.Range (ActivityDataList[ran_index].min_time, ActivityDataList[ran_index].max_time);
						
						LimitGift.SetActive(false);
						ActivityGift.SetActive(true);
						
						remainTime =  new TimeSpan(PlayerMyself.GetMe().GiftLastTime, 0, 0, 0);
					}
					else
					{
						int ran_index = UnityEngine.Random.Range (0, LimitDataList.Count);
						currentGiftID = LimitDataList[ran_index].giftID;
						PlayerMyself.GetMe().LastGiftID = currentGiftID;
						PlayerMyself.GetMe().GiftOpenTime = dateTime.Ticks;
						PlayerMyself.GetMe().GiftLastTime = UnityEngine.Random.Range (LimitDataList[ran_index].min_time, LimitDataList[ran_index].max_time);
						
						LimitGift.SetActive(true);
						ActivityGift.SetActive(false);
						
						remainTime =  new TimeSpan(PlayerMyself.GetMe().GiftLastTime, 0, 0);
					}
				}
				else
				{
					currentGiftID = PlayerMyself.GetMe().LastGiftID;
					LimitGift.SetActive(false);
					ActivityGift.SetActive(true);
					// An unexpired gift is kept and only its remaining time is recomputed; for
					// example, a 3-day gift opened 1 day 2 hours ago has 1 day 22 hours left.
					remainTime =  new TimeSpan(PlayerMyself.GetMe().GiftLastTime, 0, 0, 0) - spanTime;
				}
			}
			else if(lastGiftConfig.DisType == (int)GiftType.LIMIT_GIFT)
			{
				if(spanTime.TotalHours >= PlayerMyself.GetMe().GiftLastTime)
				{
					int ran_index = UnityEngine.Random.Range (0, ActivityDataList.Count);
					currentGiftID = ActivityDataList[ran_index].giftID;
					PlayerMyself.GetMe().LastGiftID = currentGiftID;
					PlayerMyself.GetMe().GiftOpenTime = dateTime.Ticks;
					PlayerMyself.GetMe().GiftLastTime = UnityEngine.Random.Range (ActivityDataList[ran_index].min_time, ActivityDataList[ran_index].max_time);
					
					LimitGift.SetActive(false);
					ActivityGift.SetActive(true);
					
					remainTime =  new TimeSpan(PlayerMyself.GetMe().GiftLastTime, 0, 0, 0);
				}
				else
				{
					currentGiftID = PlayerMyself.GetMe().LastGiftID;
					LimitGift.SetActive(true);
					ActivityGift.SetActive(false);
					remainTime =  new TimeSpan(PlayerMyself.GetMe().GiftLastTime, 0, 0) - spanTime;
				}
			}
		}

		// The day part is shown only when at least one full day remains; otherwise the label shows
		// hours, minutes and seconds.
		if(remainTime.Days > 0)
		{
			RemainTimeText.text = remainTime.Days + "天" + remainTime.Hours + "小时" + remainTime.Minutes + "分" + remainTime.Seconds + "秒";
		}
		else
		{
			RemainTimeText.text = remainTime.Hours + "小时" + remainTime.Minutes + "分" + remainTime.Seconds + "秒";
		}
		// Each successful time callback restarts the tick coroutine, so only one counts down.
		StopCoroutine("TimeTick");
		StartCoroutine("TimeTick");
	}

	/// <summary>
	/// Counts down once per second while the menu is active. At zero the server time is asked
	/// again, which replaces the expired gift.
	/// </summary>
	IEnumerator TimeTick()
	{
		while(gameObject.activeSelf)
		{
			// One second is taken off before each display, so the first tick already shows a
			// second less than the callback's own display.
			remainTime -= new TimeSpan(0,0,1);
			if(remainTime <= TimeSpan.Zero)
			{
				GameManager.Instance.GetNowTime(OnGetTimeFinished, OnGetTimeFailed);
				yield break;
			}
			if(remainTime.Days > 0)
			{
				RemainTimeText.text = remainTime.Days + "天" + remainTime.Hours + "小时" + remainTime.Minutes + "分" + remainTime.Seconds + "秒";
			}
			else
			{
				RemainTimeText.text = remainTime.Hours + "小时" + remainTime.Minutes + "分" + remainTime.Seconds + "秒";
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	//InformControllerMessage
	public void OnStartGame()
	{
		if(!IsEnableControl) return;
		
		// Players with IsNovice 1 are first asked through the guide message; others start the run
		// at once.
		if(PlayerMyself.GetMe().IsNovice != 1)
		{
			mainLogic.OpenRunningWindow();
			mainLogic.StartSceneCamera();
		}
		else
		{
			//Novice Test
			ShowGuideMessage();
		}
	}
	
	
	private void ShowGuideMessage()
	{
		GameObject go = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Popup, "GuideMessage");
		go.transform.parent = transform;
		// The popup is parented to the menu and placed at its local origin at unit scale.
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.GetComponent<CommonMessage>().buttonFun = BeginPlayer;
	}
	
	/// <summary>
	/// Called by the guide popup with the player's answer. A novice who answers no gets the guide
	/// started, and the run begins in every case.
	/// </summary>
	private void BeginPlayer(bool isYes)
	{
		if(PlayerMyself.GetMe().IsNovice == 1 && !isYes)
		{
			//guide player
			GuideManager.Instance.Init();
		}
		
		mainLogic.OpenRunningWindow();
		mainLogic.StartSceneCamera();
	}
	
	public void OnCharClick()
	{
		if(!IsEnableControl) return;
		mainLogic.OpenCharWindow();
	}
	
	public void OnSignClick()
	{
		if(!IsEnableControl) return;
		mainLogic.OpenSignWindow();
	}
	
	public void OnStoreClick()
	{
		if(!IsEnableControl) return;
		mainLogic.OpenStoreWindow();
	}
	
	public void OnSettingClick()
	{
		if(!IsEnableControl) return;
		mainLogic.OpenSettingWindow();
	}

	public void OnDutyGiftClick()
	{
		if(!IsEnableControl) return;
		mainLogic.OpenGiftWindow(currentDutyGiftID);
	}

	public void OnActivityGiftClick()
	{
		if(!IsEnableControl) return;
		mainLogic.OpenGiftWindow(currentGiftID);
	}

	/// <summary>
	/// Activity and limited gifts share currentGiftID; only one of their two buttons is shown at a
	/// time.
	/// </summary>
	public void OnLimitGiftClick()
	{
		if(!IsEnableControl) return;
		mainLogic.OpenGiftWindow(currentGiftID);
	}
	
}
