/*
 * Builds an endless runner track along the negative z axis and removes what the player leaves
 * behind. Each frame, Update moves the water with the player and calls GenerateScene. When the
 * player crosses a ground boundary, GenerateScene adds the next ground piece ahead; otherwise it
 * destroys objects that have fallen far behind. Pieces come in runs of sixteen from a landscape
 * picked per scene group, and SpawnEnvironment changes the group as difficulty steps add up. The
 * first piece of each run starts coroutines that place table-driven obstacles and props by
 * per-thousand chance. Shared bend values are pushed into material shader parameters to curve the
 * world left or right.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JaldeLio.Table;

public class SceneCore : MonoBehaviour
{
	#region "Class Members"
	/// <summary>
	/// Length along z of one ground piece. Slot n sits at z = -38 * n, and the release distance of
	/// four pieces (152 units) comes from this value.
	/// </summary>
	public const float GroundLength = 38f;
	/// <summary>
	/// Pieces per run: SpawnEnvironment places indexes 0 to 15, then spends one more call only
	/// resetting the counter.
	/// </summary>
	public const int MaxGroundNum = 16;
	public const float MaxDistanceX = 2.2f;
	/// <summary>
	/// Number of ground pieces between bend direction switches in ActiveSwitchCurved.
	/// </summary>
	public const int fragmentCountStep = 30;
	/// <summary>
	/// Number of ground pieces between difficulty steps in SceneDifficultLevelUp.
	/// </summary>
	public const int difficultCountStep = 64;

	/// <summary>
	/// Static total of speed added by difficulty steps; Start resets it to 0.
	/// </summary>
	public static float difficultSpeedPlus = 0;

	/// <summary>
	/// Objects are enqueued in spawn order, each farther down negative z, so the front is normally
	/// the one farthest behind; GenerateScene only checks Peek.
	/// </summary>
	public Queue<GameObject> NewGroundList;  
	public Queue<GameObject> NewBuildingList;
	public Queue<GameObject> NewObstcleList;
	public Queue<GameObject> NewPropsList;
	/// <summary>
	/// Props with ProIsHigh 2 wait here hidden until a fly pickup calls EnableSkyCoin.
	/// </summary>
	public Queue<GameObject> SkyCoinList;  
	
	public List<GameObject> GroundList;      
	public List<GameObject> BuildingList;         
	
	public GameObject Building;            
	public GameObject Ground;   
	public GameObject Obstacles;
	public GameObject Props;
	public GameObject Water;        
	
	public Material[] materialArray;		
	public Material[] CharacterMaterialArray;

	/// <summary>
	/// Shared bend state. ModifyCurved eases orientation toward +15 or -15, height toward -10 and
	/// bend rate toward 0.05.
	/// </summary>
	public float currentOrentation;
	public float currentHeight;
	public float currentBendRate = 0.05f;

	private bool ShouldBend1 = false;
	private bool ShouldBend2 = false;
	
	/// <summary>
	/// Slot of the next ground piece, placed at z = -38 * index; the bend and difficulty thresholds
	/// are compared against it.
	/// </summary>
	public int currentNewGroundIndex = 5;
	/// <summary>
	/// Only advanced when a transition switch piece is placed.
	/// </summary>
	public int currentNewBuildingIndex = 5;
	
	/// <summary>
	/// Lookahead: spawning runs while the next slot is fewer than 10 pieces ahead of the player.
	/// For example, with index 30 the next piece is added once the player passes z = -760.
	/// </summary>
	public int frontGroundNumMin = 10;
	[HideInInspector]
	public int	currentGroupID = -1;
	private int landscapeID = -1;
	private int SceneSeedID = -1;

	/// <summary>
	/// currentNewGroundIndex value that must be passed before the next bend switch.
	/// </summary>
	public int fragmentCount = 10;
	/// <summary>
	/// currentNewGroundIndex value that must be passed before the next difficulty step.
	/// </summary>
	public int difficultCount = 64;

	public List<SceneData> SceneSeedsList;
	public Dictionary<int, List<SceneData>> SceneGroupSeedsList;
	
	/// <summary>
	/// Index of the next piece inside the current run; 0 means the next call picks a group and
	/// seed.
	/// </summary>
	private int currentGenerateIndex = 0;
	private bool isGuideGroundCreated = false;

	private const float GroupChangeStep = 0.5f;
	
	public float StartGenerateTime;
	/// <summary>
	/// Rises by 0.5 per difficulty step. At exactly 1, after two steps, SpawnEnvironment changes
	/// group and sets it back to 0.
	/// </summary>
	private float GroupChangeBase;

	/// <summary>
	/// True in the loop group; SpawnGroud then uses hard obstacle sets whatever the group ID.
	/// </summary>
	private bool IsCircleStart = false;
	#endregion
	
	#region "Major Actions"
	void Start ()
	{
		Camera.main.GetComponent<CameraControl>().CamAniCallBack = CameraAnimationFinished;
		OrderCurrentScene ();
		// These containers must exist before InitSceneSeeds adds to them.
		SceneSeedsList = new List<SceneData> ();
		SceneGroupSeedsList = new Dictionary<int, List<SceneData>> ();
		InitSceneSeeds ();                    //初始化场景数据
		
		Messenger.AddListener<ColliderStyle>("Collider Event", OnColliderEvent);
		
		foreach (Material material in materialArray)
		{
			// The inline assignments zero the shared bend fields, so the player's skinned material
			// below also receives zeros.
			material.SetFloat("_Dist", currentBendRate = 0);          //设置材质权重为 0
			material.SetVector("_FarCurve", new Vector4(currentOrentation = 0, currentHeight = 0));  //顶点坐标 + 弯曲弧度
			material.SetFloat("_Gray", 1);                      //默认开启着色
		}
		
		foreach (Material material in CharacterMaterialArray)              //弯曲参数初始化
		{
			material.SetFloat("_Dist", currentBendRate = 0);
			material.SetVector("_FarCurve", new Vector4(currentOrentation = 0, currentHeight = 0));
		}

		if(PlayerCore.Role != null)
		{
			PlayerControl roleControler = PlayerCore.Role.GetComponent<PlayerControl> ();
			if(roleControler != null)
			{
				roleControler.BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetVector("_FarCurve", new Vector4(currentOrentation, currentHeight));
				roleControler.BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetFloat("_Dist", currentBendRate);
			}
		}

		// These resets restart the schedule: the first bend switch comes after piece 10 and the
		// first difficulty step after piece 64.
		fragmentCount = 10;
		difficultCount = difficultCountStep;
		SceneCore.difficultSpeedPlus = 0;
		currentGroupID = -1;
		currentGenerateIndex= 0;
		landscapeID = -1;
		SceneSeedID = -1;
		GroupChangeBase = 0;
		IsCircleStart = false;
	}

	private void OrderCurrentScene()             //组织原有场景物件数据结构，然后清空原有场景
	{
		GroundList = new List<GameObject>();
		BuildingList = new List<GameObject>();
		
		NewGroundList = new Queue<GameObject>();
		NewBuildingList = new Queue<GameObject>();
		
		NewObstcleList = new Queue<GameObject>();
		NewPropsList = new Queue<GameObject>();
		
		SkyCoinList = new Queue<GameObject>();
		
		for(int i = 0; i != Ground.transform.childCount; i ++)
		{
			GroundList.Add(Ground.transform.GetChild(i).gameObject);
		}
		
		for(int j = 0; j != Building.transform.childCount; j ++)
		{
			BuildingList.Add(Building.transform.GetChild(j).gameObject);
		}
		
		// TownItemCompare puts the largest z first, so pieces nearest the start are released
		// first.
		GroundList.Sort(new TownItemCompare());
		BuildingList.Sort(new TownItemCompare());
		
		foreach(GameObject tmpGround in GroundList)
		{
			NewGroundList.Enqueue(tmpGround);
		}
		
		foreach(GameObject tmpBuilding in BuildingList)
		{
			NewBuildingList.Enqueue(tmpBuilding);
		}
		
		GroundList.Clear();
		BuildingList.Clear();
		
		GroundList = null;
		BuildingList = null;
	}

	//场景开始，开门
	public void SceneCoreBegin()
	{
		OpenDoor ();
	}

	//场景开始第二步，播放开场动画
	public void SceneCoreCameraBegin()
	{
		PlayCameraAnimation ();
	}

	public void InitSceneSeeds()
	{
		Hashtable hashT = TableManager.GetSceneConfig();			//从配表中获取场景数据
		// Each config key builds one SceneData, filed under its groupID; a group's list is created
		// the first time that group is seen.
		foreach (DictionaryEntry de in hashT)
		{
			SceneData tmpSceneData = new SceneData((int)de.Key);
			if(SceneGroupSeedsList.ContainsKey(tmpSceneData.groupID))      //寻找该组ID是否已经存在
			{
				SceneGroupSeedsList[tmpSceneData.groupID].Add(tmpSceneData);
			}
			else
			{
				SceneGroupSeedsList.Add(tmpSceneData.groupID, new List<SceneData>());
				SceneGroupSeedsList[tmpSceneData.groupID].Add(tmpSceneData);
			}
		}
	}

	private void OpenDoor()
	{
		// Needs a child named S002 under Building, or the .gameObject access fails.
		GameObject leftDoor = Building.transform.FindChild("S002").gameObject;
		leftDoor.animation.Play();
	}
	
	private void PlayCameraAnimation()
	{
		Camera.main.animation.Play();

	}

	/// <summary>
	/// Set as the camera animation callback in Start. It hands the camera to SmoothFollow and
	/// starts player control once the intro ends.
	/// </summary>
	private void CameraAnimationFinished()                                //摄像机动画播放完毕
	{
		Camera.main.GetComponent<SmoothFollow>().enabled = true;
		PlayerCore.Instance.PlayerControlerBegin();
	}

	private void GenerateScene()
	{
		if(PlayerCore.Role != null)
		{
			// Example: at z = -76.4, -76.4 % 38 = -0.4, which truncates to 0, so the spawn branch
			// runs. At z = -80 the result is 4, so the release branch runs. Spawning is tried only
			// within one unit past a boundary.
			PlayerCore.RoleGridIndex = (int)Mathf.Abs (PlayerCore.Role.transform.position.z % GroundLength);
			
			if(PlayerCore.RoleGridIndex == 0)
			{
				SpawnEnvironment ();
				ActiveSwitchCurved ();
				
			}else
			{
				// An object is destroyed once its z is more than 152 units behind the player. Only
				// each queue's front is tested, so at most one object per queue goes per frame.
				if(NewGroundList.Count != 0)                           //物体落后玩家超过阈值之后，释放物体
				{
					if(PlayerCore.Role.transform.position.z - NewGroundList.Peek().transform.position.z < -GroundLength * 4)
					{
						Destroy(NewGroundList.Dequeue());
					}
				}
				
				if(NewBuildingList.Count != 0)
				{
					if(PlayerCore.Role.transform.position.z - NewBuildingList.Peek().transform.position.z < -GroundLength * 4)
					{
						Destroy(NewBuildingList.Dequeue());
					}
				}
				
				if(NewObstcleList.Count != 0)
				{
					if(PlayerCore.Role.transform.position.z - NewObstcleList.Peek().transform.position.z < -GroundLength * 4)
					{
						Destroy(NewObstcleList.Dequeue());
					}
				}
				
				if(NewPropsList.Count != 0)
				{
					if(PlayerCore.Role.transform.position.z - NewPropsList.Peek().transform.position.z < -GroundLength * 4)
					{
						Destroy(NewPropsList.Dequeue());
					}
				}
				
				if(SkyCoinList.Count != 0)
				{
					if(PlayerCore.Role.transform.position.z - SkyCoinList.Peek().transform.position.z < -GroundLength * 4)
					{
						Destroy(SkyCoinList.Dequeue());//移除金币
					}
				}
			}
			
			// Runs every frame that has a role, in both branches.
			ModifyCurved ();   //动态更改弯曲系数，发生弯曲动作
			SceneDifficultLevelUp ();
		}
	}

	//金币飞起来
	private void EnableSkyCoin()
	{
		// Objects stay queued; only their active state changes.
		for(int i = 0; i != SkyCoinList.Count; i ++)
		{
			SkyCoinList.ToArray()[i].SetActive(true);
		}
	}

	public void DisableSkyCoin()
	{
		for(int i = 0; i != SkyCoinList.Count; i ++)
		{
			SkyCoinList.ToArray()[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// _Gray 0 greys the scene materials and 1 restores color, which is Start's default; character
	/// materials are untouched.
	/// </summary>
	public void Decoloring(bool isTrue)
	{
		if(isTrue)
		{
			foreach (Material material in materialArray)                //去色或着色
			{
				material.SetFloat("_Gray", 0);
			}
		}else
		{
			foreach (Material material in materialArray)                //去色或着色
			{
				material.SetFloat("_Gray", 1);
			}
		}
	}
	
	private void OnDestroy()
	{
		Messenger.Cleanup();
	}

	private void ModifyCurved()                                   //修改弯曲矩阵数据，应用渲染
	{
		// Height eases toward -10 every frame but reaches the materials only while a bend flag is
		// set.
		currentHeight = Mathf.Lerp (currentHeight, -10, Time.deltaTime * 0.1f);
		
		// Each frame this eases orientation toward +15 and bend rate toward 0.05, and pushes both
		// to scene, character and player materials. It stops once orientation reaches 15.
		if(ShouldBend1)
		{
			currentBendRate = Mathf.Lerp(currentBendRate, 0.05f, Time.deltaTime * 0.05f);
			currentOrentation = Mathf.Lerp(currentOrentation, 15, Time.deltaTime * 0.05f);
			
			for(int i = 0; i < materialArray.Length; i ++)
			{
				materialArray[i].SetFloat("_Dist", currentBendRate);
				materialArray[i].SetVector("_FarCurve", new Vector4(currentOrentation, currentHeight));
			}
			
			for(int i = 0; i < CharacterMaterialArray.Length; i ++)
			{
				CharacterMaterialArray[i].SetFloat("_Dist", currentBendRate);
				CharacterMaterialArray[i].SetVector("_FarCurve", new Vector4(currentOrentation, currentHeight));
			}
			
			if(PlayerCore.Role != null)
			{
				PlayerControl roleControler = PlayerCore.Role.GetComponent<PlayerControl> ();
				if(roleControler != null)
				{
					roleControler.BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetVector("_FarCurve", new Vector4(currentOrentation, currentHeight));
					roleControler.BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetFloat("_Dist", currentBendRate);
				}
			}
			
			if(currentOrentation >= 15)
			{
				ShouldBend1 = false;
			}
		}
		
		// Mirror of the branch above, heading toward -15.
		if(ShouldBend2)
		{
			currentBendRate = Mathf.Lerp(currentBendRate, 0.05f, Time.deltaTime * 0.05f);
			currentOrentation = Mathf.Lerp(currentOrentation, -15, Time.deltaTime * 0.05f);
			
			for(int i = 0; i < materialArray.Length; i ++)
			{
				materialArray[i].SetFloat("_Dist", currentBendRate);
				materialArray[i].SetVector("_FarCurve", new Vector4(currentOrentation, currentHeight));
			}
			
			for(int i = 0; i < CharacterMaterialArray.Length; i ++)
			{
				CharacterMaterialArray[i].SetFloat("_Dist", currentBendRate);
				CharacterMaterialArray[i].SetVector("_FarCurve", new Vector4(currentOrentation, currentHeight));
			}
			
			if(PlayerCore.Role != null)
			{
				PlayerControl roleControler = PlayerCore.Role.GetComponent<PlayerControl> ();
				if(roleControler != null)
				{
					roleControler.BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetVector("_FarCurve", new Vector4(currentOrentation, currentHeight));
					roleControler.BodySkin.GetComponent<SkinnedMeshRenderer>().material.SetFloat("_Dist", currentBendRate);
				}
			}
			
			if(currentOrentation <= -15)
			{
				ShouldBend2 = false;
			}
		}
	}
	
	private void ActiveSwitchCurved()
	{
		// Example: with fragmentCount 10, passing index 10 gives 10/30 = 0, even, so Bend2 runs
		// and the count becomes 40. Passing 40 gives 1, odd, so Bend1 runs. Passing 70 gives 2, so
		// Bend2 again: the direction flips every 30 pieces.
		if(currentNewGroundIndex > fragmentCount)
		{
			if(fragmentCount / fragmentCountStep % 2 == 1)
			{
				Debug.Log("ShouldBend1");
				ShouldBend1 = true;
				ShouldBend2 = false;
			}else
			{
				Debug.Log("ShouldBend2");
				ShouldBend1 = false;
				ShouldBend2 = true;
			}
			
			fragmentCount += fragmentCountStep;
		}
	}
	
	private void SceneDifficultLevelUp()             //场景难度提高
	{
		// Example: passing 64 adds speed if below MaxSpeed, moves the threshold to 128 and sets
		// the base to 0.5. Passing 128 makes it 1.0, which triggers a group change. Threshold and
		// base advance even at max speed.
		if(currentNewGroundIndex > difficultCount)
		{
			if(PlayerCore.RoleSpeed < PlayerCore.MaxSpeed)
			{
				PlayerCore.RoleSpeed += PlayerCore.RoleSpeedStep;
				difficultSpeedPlus += PlayerCore.RoleSpeedStep;
				PlayerCore.Instance.ModifyRoleAnimationSpeed();
			}
			
			difficultCount += difficultCountStep;
			
			GroupChangeBase += GroupChangeStep;
		}
	}

	private void SpawnEnvironment()             //生成基础场景，制定策略表
	{
		if(-(GroundLength * currentNewGroundIndex) + GroundLength * frontGroundNumMin > PlayerCore.Role.transform.position.z)   //当前位置没有新建building，确保不会被生成2次
		{
			// Novice without a guide run gives a guide run. A finished guide run, or two
			// difficulty steps since the last change, gives a group change. Otherwise the group is
			// kept.
			bool useChangeGroup = false;
			bool guideGround = false;
		
			if(PlayerMyself.GetMe().IsNovice == 1 && !isGuideGroundCreated)          //新手引导，第一个地块，创建引导场景
			{
				guideGround = true;
			}else if(isGuideGroundCreated && currentGroupID == 1)           //第2个地块，创建正常组
			{
				useChangeGroup = true;  
			}else if(GroupChangeBase == 1)                                  //开始区域转换
			{
				useChangeGroup = true;
			}
			
			if(useChangeGroup)       //该组随机产生过渡组
			{
				if(currentGenerateIndex == 0)
				{
					if(currentGroupID == 1 || currentGroupID == -1 || currentGroupID == SceneGroupSeedsList.Count)           //初始组 或则 前组是引导组:随机选择2，3，4组开始
					{
						// Integer Random.Range excludes the upper bound, so this yields 2, 3 or 4.
						currentGroupID = Random.Range(2, 5);
						
						if(currentGroupID == SceneGroupSeedsList.Count)           //如果是循环组，那么不再增加这个难度参数
						{
							IsCircleStart = true;
						}
					}else if(currentGroupID > 1 && currentGroupID < 5)       //否则进入transition_1
					{
						// From a start group the path goes to 5, then up by one per change until
						// the loop group; the change after that returns to a random start group.
						currentGroupID = 5;
					}else                                              //增加
					{
						currentGroupID ++;
					}
					// The loop group, reached by the climb through the transitions, takes the hard
					// obstacles; the start groups after it their own.
					IsCircleStart = currentGroupID == SceneGroupSeedsList.Count;

					GroupChangeBase = 0;                                   //Base值清零，等待下一轮升级
					SceneSeedID = Random.Range(0, SceneGroupSeedsList[currentGroupID].Count);
					landscapeID = SceneGroupSeedsList[currentGroupID][SceneSeedID].landscapeID;
					// The seed's switch piece takes the next slot; SpawnGroud puts the run's first
					// landscape piece right after it in the same call.
					GameObject Ground_tmp = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Landscape, SceneGroupSeedsList[currentGroupID][SceneSeedID].switchName);
					Ground_tmp.transform.parent = Ground.transform;
					Ground_tmp.transform.position = new Vector3(0, 0, -GroundLength * currentNewGroundIndex);
					
					currentNewGroundIndex ++;
					currentNewBuildingIndex ++;
					
					NewGroundList.Enqueue(Ground_tmp);
				}
				
				// At 16 this call places nothing and only resets, so the next eligible call starts
				// a new run with a fresh group and seed.
				if(currentGenerateIndex != MaxGroundNum)
				{
					if(landscapeID == -1 || SceneSeedID == -1)
					{
						Debug.LogError("landscapeID or SceneSeedID is not exist!");
					}
					
					SpawnGroud(landscapeID, SceneSeedID);
					currentGenerateIndex ++;
				}else
				{
					currentGenerateIndex = 0;
				}
				
			}else                     //随机场景或新手引导场景
			{
				if(currentGenerateIndex == 0)
				{
					if(!guideGround)                 //随机场景
					{
						if(currentGroupID == -1 || currentGroupID == 1)               //初始组 或则 前组是特殊组:随机选择2，3，4组开始
						{
							currentGroupID = Random.Range(2, 5);
						}
						
						// Without a change, a new run keeps its group and draws a new seed from
						// it.
						SceneSeedID = Random.Range(0, SceneGroupSeedsList[currentGroupID].Count);
					}else                            //新手引导场景
					{
						currentGroupID = 1;
						SceneSeedID = 0;
					}
					
					landscapeID = SceneGroupSeedsList[currentGroupID][SceneSeedID].landscapeID;
				}
				
				if(currentGenerateIndex != MaxGroundNum)
				{
					if(landscapeID == -1 || SceneSeedID == -1)
					{
						Debug.LogError("landscapeID or SceneSeedID is not exist!");
					}
					
					SpawnGroud(landscapeID, SceneSeedID);
					currentGenerateIndex ++;
				}else
				{
					if(guideGround)
					{
						// Set only when the guide run completes, which makes the next run a change
						// out of group 1.
						isGuideGroundCreated = true;
					}
					
					currentGenerateIndex = 0;
				}
			}
		}
	}
	
	private void SpawnGroud(int landscapeID, int SceneSeedID)
	{
		Tab_LandscapeConfig tbl = TableManager.GetLandscapeConfigByID(landscapeID);
		
		// The piece name is the landscape's entry at the run index.
		string sceneName = tbl.GetLandscapebyIndex(currentGenerateIndex);
		GameObject Ground_tmp = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Landscape, sceneName);
		Ground_tmp.transform.parent = Ground.transform;
		Ground_tmp.transform.position = new Vector3(0, 0, -GroundLength * currentNewGroundIndex);
		currentNewGroundIndex ++;
		NewGroundList.Enqueue(Ground_tmp);
		
		// Obstacles and props for the whole run are chosen once, on its first piece. Groups below
		// 5 use easy sets, 5 to 7 middle, 8 hard, and the loop group hard.
		if(currentGenerateIndex == 0)
		{
			int StyleID = -1;
			int nObstacleCollection = -1;
			
			if(!IsCircleStart)                //如果不是循环组
			{			
				if(currentGroupID < 5)       //在山前面 -> 生成容易障碍物		
				{
					StyleID = Random.Range(0, SceneGroupSeedsList[currentGroupID][SceneSeedID].obsAndPropCollectionsEasy.Count);
					nObstacleCollection = SceneGroupSeedsList[currentGroupID][SceneSeedID].obsAndPropCollectionsEasy[StyleID];
				}else if(currentGroupID >= 5 && currentGroupID < 8)                //组ID在5和8之间为中等障碍物
				{
					StyleID = Random.Range(0, SceneGroupSeedsList[currentGroupID][SceneSeedID].obsAndPropCollectionsMiddle.Count);
					nObstacleCollection = SceneGroupSeedsList[currentGroupID][SceneSeedID].obsAndPropCollectionsMiddle[StyleID];
				}else if(currentGroupID == 8)         //运送到循环里去为困难障碍物
				{
					StyleID = Random.Range(0, SceneGroupSeedsList[currentGroupID][SceneSeedID].obsAndPropCollectionsHard.Count);
					nObstacleCollection = SceneGroupSeedsList[currentGroupID][SceneSeedID].obsAndPropCollectionsHard[StyleID];
				}
			}else                      //如果是循环组
			{
				StyleID = Random.Range(0, SceneGroupSeedsList[currentGroupID][SceneSeedID].obsAndPropCollectionsHard.Count);
				nObstacleCollection = SceneGroupSeedsList[currentGroupID][SceneSeedID].obsAndPropCollectionsHard[StyleID];
			}
			
			// The start index is the slot just filled, the run's first piece, which every obstacle
			// and prop row offsets from.
			StartCoroutine(SpawnObstacle(currentGroupID, nObstacleCollection, currentNewGroundIndex - 1));
		}
	}
	
	IEnumerator SpawnObstacle(int groupID, int obstacleID, int ObstacleStartIndex)     // ObstacleStartIndex为对应1组16块地块中生成障碍物组的起始Index
	{
		// Each of the 50 rows then waits for its props coroutine, which itself waits 0.05 s, so
		// one run's placement spreads over about 2.5 seconds.
		yield return new WaitForSeconds(0.05f);                    
	
		Tab_ObstacleConfig tbl_obsCol = TableManager.GetObstacleConfigByID(obstacleID);
		
		for(int i = 0; i != 50; i ++)
		{
			if(tbl_obsCol.GetObstacleIDbyIndex(i) != -1)
			{
				int nObsCol = tbl_obsCol.GetObstacleIDbyIndex(i);
				
				Tab_ObstaclePostionConfig tbl_obsPos = TableManager.GetObstaclePostionConfigByID(nObsCol);
				
				// ObsRate is per thousand: Random.Range(0, 1000) yields 0 to 999, so a rate of 250
				// appears 25% of the time and 1000 always.
				bool bIsAppear = Random.Range(0, 1000) < tbl_obsPos.ObsRate;
				
				if(bIsAppear)
				{
					GameObject ObstacleObj = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Obstacle, tbl_obsPos.ObsModel);
					// Row data reaches the prefab by message; prefabs without a receiver are
					// allowed.
					ObstacleObj.SendMessage("InitObstacleData", nObsCol, SendMessageOptions.DontRequireReceiver);  //传输数据包
					ObstacleObj.transform.parent = Obstacles.transform;
					ObstacleObj.transform.position = CalculateAccuratePos(ObstacleStartIndex, tbl_obsPos.ObsPosIndex, tbl_obsPos.ObsPosX, 0.05f, tbl_obsPos.ObsPosZ);
					NewObstcleList.Enqueue(ObstacleObj);
				}
				
				yield return StartCoroutine(SpwanProps(groupID, obstacleID, ObstacleStartIndex, i));  //对每一个障碍生成道具
			}else
			{
				// Rows with no obstacle (-1) still try to place a prop.
				yield return StartCoroutine(SpwanProps(groupID, obstacleID, ObstacleStartIndex, i)); 
			}
		}
	}

	private Vector3 CalculateAccuratePos(int StartIndex, int interIndex, float PosX, float PosY, int PoxZ)
	{
		float posX = PosX;
		float posY = PosY;
		// Example: start 20, inter 3, PosZ 10 gives z = -(23 * 38 + 10) = -884. X and Y pass
		// through unchanged.
		float posZ = - ((StartIndex + interIndex) * GroundLength + PoxZ);
		
		return new Vector3(posX, posY, posZ);
	}

	IEnumerator SpwanProps(int groupID, int propID, int PropsStartIndex, int index)
	{
		// The props table is looked up with the same collection ID as the obstacle table, at the
		// same row index.
		Tab_PropsConfig tbl_proCol = TableManager.GetPropsConfigByID(propID);
		int nProCol = tbl_proCol.GetPropsIDbyIndex(index);
		
		if(nProCol != -1)
		{
			Tab_PropsPostionConfig tbl_proPos = TableManager.GetPropsPostionConfigByID(nProCol);
			int RateSum = 0;
			
			if(tbl_proPos.ProType == 0)
			{
				// Example: ProFate 900 plus ClothPlusRate 200 is 1100, capped to 1000, so the prop
				// always appears. Only type 0 gets the bonus.
				RateSum = tbl_proPos.ProFate + PlayerCore.ClothPlusRate > 1000 ? 1000 : tbl_proPos.ProFate + PlayerCore.ClothPlusRate;
			}else
			{
				RateSum = tbl_proPos.ProFate;
			}
			
			bool bIsAppear = Random.Range(0, 1000) < RateSum;
			
			if(bIsAppear)
			{
				GameObject PropsObj = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Props, tbl_proPos.ProModel);
				PropsObj.SendMessage("InitPropData", nProCol, SendMessageOptions.DontRequireReceiver);  //传输数据包
				PropsObj.transform.parent = Props.transform;
				
				//生成的道具高度不一样
				float PositionY = 0.1f;
				// ProIsHigh 1 lifts the prop to 4.1. ProIsHigh 2 keeps 0.1 but is hidden and
				// stored in the sky list below.
				if(tbl_proPos.ProIsHigh == 1)
				{
					PositionY = 4.1f;
				}
				
				PropsObj.transform.position = CalculateAccuratePos(PropsStartIndex, tbl_proPos.ProPosIndex, tbl_proPos.ProPosX, PositionY, tbl_proPos.ProPosZ);
				
				//如果数据表类型是2，那么道具是高层级道具，以下做相应铺货处理
				if(tbl_proPos.ProIsHigh == 2)
				{
					PropsObj.SetActive(false);		
					SkyCoinList.Enqueue(PropsObj);
				}else
				{
					NewPropsList.Enqueue(PropsObj);
				}
				
			}
			
			// Both branches wait 0.05 s, so every row takes the same time.
			yield return new WaitForSeconds(0.05f);
		}else
		{
			yield return new WaitForSeconds(0.05f);
		}
	}

	void Update () 
	{
		if(PlayerCore.Role != null)
		{
			if(PlayerCore.Role.transform.position.z <= 0)   //海水跟进，不受控制
			{
				// Example: z = -120.7 with lastDistance 300 gives RunningDistance 420. This runs
				// only while z <= 0.
				PlayerCore.RunningDistance = (int)(Mathf.Abs(PlayerCore.Role.transform.position.z)) + PlayerMyself.GetMe().lastDistance;
				Water.transform.position = new Vector3(Water.transform.position.x, Water.transform.position.y, PlayerCore.Role.transform.position.z);
			}
		}
		GenerateScene ();
	}

	public void DisplayUndeadGround(bool isShow)                            //显示不死状态地板
	{
		// Only direct children tagged UndeadGround in queued ground pieces are switched.
		foreach(GameObject ground in NewGroundList)
		{
			for(int i = 0; i != ground.transform.childCount; i ++)
			{
				if(ground.transform.GetChild(i).tag.Equals("UndeadGround"))
				{
					ground.transform.GetChild(i).gameObject.SetActive(isShow);
				}
			}
		}
	}

	public void UndeadGroundWillDisappear()                                  //不死地板下一秒消失
	{
		foreach(GameObject ground in NewGroundList)
		{
			for(int i = 0; i != ground.transform.childCount; i ++)
			{
				if(ground.transform.GetChild(i).tag.Equals("UndeadGround"))
				{
					// Each tagged child gets its own ModifyAlpha coroutine.
					StartCoroutine(ModifyAlpha(ground.transform.GetChild(i).gameObject));                         //不死地块开始闪烁
				}
			}
		}
	}

	IEnumerator ModifyAlpha(GameObject UndeadGround)
	{
		// Ten toggles 0.1 s apart flip alpha between 0 and 90/255 for about a second, then
		// deactivate the object. The match is exact, so any other starting alpha is set to 90/255
		// on the first toggle.
		int toggleCount = 10;
		float UndeadAlpha = 90 / 255.0f;
		
		while(toggleCount > 0)
		{
			// Null checks cover the piece being released while the coroutine is still running.
			if(UndeadGround != null)
			{
				if(UndeadGround.renderer.material.color.a == UndeadAlpha)
				{
					UndeadGround.renderer.material.color = new Color(UndeadGround.renderer.material.color.r, UndeadGround.renderer.material.color.g, UndeadGround.renderer.material.color.b, 0);
				}else
				{
					UndeadGround.renderer.material.color = new Color(UndeadGround.renderer.material.color.r, UndeadGround.renderer.material.color.g, UndeadGround.renderer.material.color.b, UndeadAlpha);
				}
			}
			
			toggleCount --;
			yield return new WaitForSeconds(0.1f);
		}
		
		if(UndeadGround != null)
		{
			UndeadGround.SetActive(false);
		}
		
		yield return null;
	}

	public void ClearObstaclesAroundPlayer(float clearDis)             //强制清除玩家周围一定范围内的障碍物
	{
		// Objects are only deactivated; they stay queued and are destroyed later by the release in
		// GenerateScene. Sky coins are not checked.
		foreach(GameObject obstacle in NewObstcleList)
		{
			if(Vector3.Distance(PlayerCore.Role.transform.position, obstacle.transform.position) < clearDis)
			{
				obstacle.SetActive(false);
			}
		}
		
		foreach(GameObject props in NewPropsList)
		{
			if(Vector3.Distance(PlayerCore.Role.transform.position, props.transform.position) < clearDis)
			{
				props.SetActive(false);
			}
		}
	}

	private void OnColliderEvent(ColliderStyle ColStyle)               //碰撞器事件检查
	{
		switch (ColStyle)
		{
		case ColliderStyle.COIN_TYPE:
			// A coin counts as 2 while isDouble is set.
			if(PlayerCore.isDouble)
			{
				PlayerCore.Instance.CollectCoin(2);
			}else
			{
				PlayerCore.Instance.CollectCoin(1);
			}
			break;
			
		case ColliderStyle.DOUBLE_TYPE:
			PlayerCore.Instance.CollectDouble();
			break;
			
		case ColliderStyle.MAGNET_TYPE:
			PlayerCore.Instance.CollectMag();
			break;
			
		case ColliderStyle.FLY_MODE:
			PlayerCore.Instance.CollectFly();
			// A fly pickup also reveals the hidden sky props.
			EnableSkyCoin();
			break;
			
		case ColliderStyle.TITAN_TYPE:
			PlayerCore.Instance.CollectTitan();
			break;
			
		case ColliderStyle.UNDEAD_TYPE:
			PlayerCore.Instance.CollectUndead();
			break;
			
		case ColliderStyle.ACCELERATOR:
			PlayerCore.Instance.AcceleratorActive();
			break;
		}
	}
	#endregion
	
	#region "Inner Class"
	public class TownItemCompare : IComparer<GameObject>
	{
		public int Compare(GameObject x, GameObject y)
		{
			// The negated difference sorts larger z first. Truncation to int makes objects less
			// than one unit apart compare equal: z 5.0 against 4.6 gives -(int)0.4 = 0.
			return - (int)(x.transform.position.z - y.transform.position.z);
		}
	}
	#endregion
}
