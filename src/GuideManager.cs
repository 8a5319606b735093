using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.DataModule;

/// <summary>
/// Novice guide on the guide ground (SceneCore's group 1). Steps come from GuideInfoConfig in id
/// order: TriggerId is the GUIDE_STEP a row teaches, TriggerDistance the distance run (-z of the
/// role) at which its hint shows. While a hint shows the run is slowed; PlayerControl accepts only
/// that step's swipe or tap, restores the speed and reports it through HideGuidePlayer.
/// </summary>
public class GuideManager : MonoBehaviour
{
	public enum GUIDE_STEP
	{
		LEFT = 0,
		RIGHT,
		JUMP,
		SLIDE,
		TITAN,
		FEMALE_TITAN,
		KILL_TITAN,
	}

	public enum GuideInternalStatus
	{
		SHOWING,			//提示中，等待玩家操作
		FINISH,				//当前步骤完成，等待下一步触发
	}

	public const string GuidePlayerName = "GuidePlayer";
	//提示时的减速比例
	public const float GuideSpeedRate = 0.3f;

	public GUIDE_STEP currentStep = GUIDE_STEP.LEFT;
	public GuideInternalStatus currentInternalStatus = GuideInternalStatus.FINISH;

	private List<GuideInfoData> guideInfoList;
	private int nextIndex = 0;
	private int shownIndex = -1;
	private bool isGuiding = false;
	private GameObject guidePlayer;

	private static GuideManager m_instance;
	public static GuideManager Instance
	{
		get
		{
			if (!m_instance)
			{
				m_instance = FindObjectOfType(typeof(GuideManager)) as GuideManager;

				if (!m_instance)
				{
					GameObject obj = new GameObject("GuideManager");
					m_instance = obj.AddComponent(typeof(GuideManager)) as GuideManager;
				}
			}

			return m_instance;
		}
	}

	/// <summary>
	/// True from Init until the last step is done; GameManager.isGuideMode reads it. The guide
	/// object belongs to the running scene, so a reload ends the guide too.
	/// </summary>
	public static bool IsGuiding
	{
		get { return m_instance != null && m_instance.isGuiding; }
	}

	public void Init()
	{
		guideInfoList = new List<GuideInfoData>();
		List<int> guideIDs = new List<int>();
		foreach (DictionaryEntry de in JaldeLio.Table.TableManager.GetGuideInfoConfig())
		{
			guideIDs.Add((int)de.Key);
		}
		guideIDs.Sort();
		foreach (int id in guideIDs)
		{
			guideInfoList.Add(new GuideInfoData(id));
		}

		nextIndex = 0;
		shownIndex = -1;
		// FINISH until the first hint shows, so no swipe counts before it.
		currentInternalStatus = GuideInternalStatus.FINISH;
		isGuiding = guideInfoList.Count > 0;
	}

	void Update()
	{
		if (!isGuiding || PlayerCore.Role == null || currentInternalStatus == GuideInternalStatus.SHOWING)
		{
			return;
		}
		if (nextIndex < guideInfoList.Count)
		{
			float triggerDistance = JaldeLio.Table.TableManager.GetGuideInfoConfigByID(guideInfoList[nextIndex].guideInfoID).TriggerDistance;
			if (-PlayerCore.Role.transform.position.z >= triggerDistance)
			{
				ShowGuidePlayer();
			}
		}
	}

	private void ShowGuidePlayer()
	{
		GuideInfoData guideInfo = guideInfoList[nextIndex];
		currentStep = (GUIDE_STEP)guideInfo.triggerID;
		currentInternalStatus = GuideInternalStatus.SHOWING;
		shownIndex = nextIndex;
		nextIndex++;

		guidePlayer = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Widget, GuidePlayerName);
		guidePlayer.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
		guidePlayer.transform.localPosition = Vector3.zero;
		guidePlayer.transform.localScale = Vector3.one;
		guidePlayer.GetComponentInChildren<UILabel>().text = guideInfo.guideInfoText;

		// Slow the run; PlayerControl calls SetNormalSpeedMode when the right input comes.
		PlayerCore.RoleSpeed = PlayerCore.NormalSpeed * GuideSpeedRate;
		PlayerCore.Instance.SetRoleAnimationSpeed(0.9f * GuideSpeedRate);
	}

	/// <summary>
	/// Called with the current step when its input came, and from PlayerControl.DieIn when the
	/// runner dies. A death (already revived and moved back by then) shows the last step again
	/// when its distance is reached; the last step done ends the guide.
	/// </summary>
	public void HideGuidePlayer(GUIDE_STEP step)
	{
		if (step != currentStep)
		{
			return;
		}
		if (guidePlayer != null)
		{
			Destroy(guidePlayer);
			guidePlayer = null;
		}
		currentInternalStatus = GuideInternalStatus.FINISH;

		if (PlayerCore.ActionState == PlayerState.DIE)
		{
			if (shownIndex >= 0)
			{
				nextIndex = shownIndex;
			}
			PlayerCore.Instance.SetNormalSpeedMode();
		}
		else if (nextIndex >= guideInfoList.Count)
		{
			//引导结束
			isGuiding = false;
			PlayerMyself.GetMe().IsNovice = 0;
		}
	}
}
