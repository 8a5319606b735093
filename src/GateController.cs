/*
 * Runs the loading screen as a coroutine. It picks graphics quality from the device's reported
 * hardware and loads each resource the resource config marks for preloading. It then starts
 * loading the running scene and lets a second coroutine drive the bar from that load's progress.
 * Start must resolve GateLogic and the slider's label before the coroutine runs, because the
 * coroutine writes to the label on its first step.
 */
using UnityEngine;
using System.Collections;
using Game.DataModule;

public class GateController : MonoBehaviour {
	private GateLogic gateLogic;
	public UISlider LoadingBar;
	private UILabel TextInfo;
	private int testNum = 0;
	
	// Use this for initialization
	void Start () {
		gateLogic = GameObject.Find("GateLogic").GetComponent<GateLogic>();
		// The status label is found as a child named Label of the slider, so the slider prefab
		// must keep that child.
		TextInfo = LoadingBar.transform.FindChild("Label").GetComponent<UILabel>();
		StartCoroutine(LoadingResource());
	}
	
	private IEnumerator LoadingResource()
	{
		LoadingBar.sliderValue = 0.0f;

		TextInfo.text = "Setting Quality...";
		SettingQualityAccordingToSystemInfo();
		// The short wait lets the new label text and bar value be drawn before the next blocking
		// step.
		yield return new WaitForSeconds(0.02f);
		
		LoadingBar.sliderValue = 0.05f;

		TextInfo.text = "Loading Resource List Config...";
		Hashtable ResourceLoadTable = JaldeLio.Table.TableManager.GetResourceLoadingConfig();
		ResourceListData resData = null;
		yield return new WaitForSeconds(0.02f);

		// Each table key is a resource row ID; rows not marked for preloading are skipped with no
		// wait and no bar step.
		foreach(DictionaryEntry pair in ResourceLoadTable)
		{			
			resData = new ResourceListData((int)pair.Key);
			if(resData.isPreLoad)
			{
				TextInfo.text = "Loading "+resData.resourceParh+"...";
				ResourceManager.Instance.LoadResourceByPath(resData.resourceParh + "/" + resData.resourceName);
				// Each preloaded resource adds a fixed 0.009, so with 10 preloads the bar reads
				// 0.05 + 0.09 = 0.14 before the scene load starts.
				LoadingBar.sliderValue += 0.009f;
				resData = null;
				yield return new WaitForSeconds(0.02f);
			}

		}

		TextInfo.text = "Loading Battle Field...";
		GameManager.Instance.LoadLevel("RunningScene");
		yield return LoadingBarTick();
	}

	/// <summary>
	/// Maps the scene load's progress into the last tenth of the bar, reading
	/// GameManager.Instance.async each frame: progress 0.5 gives 0.9 + 0.05 = 0.95.
	/// </summary>
	private IEnumerator LoadingBarTick() 
	{
		while (LoadingBar.sliderValue <= 1.0f) 
		{
			LoadingBar.sliderValue = 0.9f + GameManager.Instance.async.progress/10.0f;
			yield return null;

		}
	}

	/// <summary>
	/// Logs the device's hardware figures, then sets texture size, anisotropic filtering, skinning
	/// bone count and anti-aliasing by graphics memory size in megabytes, storing the matching
	/// level on GameManager.
	/// </summary>
	private void SettingQualityAccordingToSystemInfo()
	{
		Debug.Log ("graphicsDeviceName:"+SystemInfo.graphicsDeviceName);
		Debug.Log ("graphicsDeviceVendor:"+SystemInfo.graphicsDeviceVendor);
		Debug.Log ("graphicsMemorySize:"+SystemInfo.graphicsMemorySize);
		Debug.Log ("maxTextureSize:"+SystemInfo.maxTextureSize);
		Debug.Log ("npotSupport:"+SystemInfo.npotSupport);
		Debug.Log ("processorCount:"+SystemInfo.processorCount);
		Debug.Log ("systemMemorySize:"+SystemInfo.systemMemorySize);
		
		#region Setting CPU level
		int processorCount = SystemInfo.processorCount;
		if (processorCount <= 2) 
		{
			
		} 
		else if (processorCount > 2 && processorCount < 4) 
		{
			
		} 
		else if (processorCount >= 4 && processorCount < 8) 
		{
			
		} 
		else if (processorCount >= 8) 
		{
			
		}
		#endregion
		
		#region Setting Memory Level
		int sysMem = SystemInfo.systemMemorySize;
		if (sysMem <= 512) 
		{
			
		} 
		else if (sysMem > 512 && sysMem < 1024) 
		{
			
		} 
		else if (sysMem >= 1024 && sysMem < 2048) 
		{
			
		} 
		else if (sysMem >= 2048) 
		{
			
		}
		#endregion
		
		#region Setting GraphicsMemSize Level
		string graphicsVendor = SystemInfo.graphicsDeviceVendor;
		int graphicsMemSize = SystemInfo.graphicsMemorySize;
		// The bands are checked from lowest up, so a device reporting 64 MB lands in the 60–89
		// band: anisotropic filtering on, two-bone skinning and full-size textures.
		if (graphicsMemSize < 30) 
		{
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			QualitySettings.antiAliasing = 0;
			QualitySettings.blendWeights = BlendWeights.OneBone;
			// masterTextureLimit 2 drops textures to a quarter of their size, 1 to half, and 0
			// keeps full size.
			QualitySettings.masterTextureLimit = 2;
			Debug.Log ("Poor");
			
			GameManager.Instance.GraphMemSize = GraphicMemSize.LEVEL_0;
		}
		else if (graphicsMemSize >= 30 && graphicsMemSize < 60)
		{
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			QualitySettings.antiAliasing = 0;
			QualitySettings.blendWeights = BlendWeights.OneBone;
			QualitySettings.masterTextureLimit = 1;
			Debug.Log ("Low");
			
			GameManager.Instance.GraphMemSize = GraphicMemSize.LEVEL_1;
		}
		else if (graphicsMemSize >= 60 && graphicsMemSize < 90)
		{
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			QualitySettings.antiAliasing = 0;
			QualitySettings.blendWeights = BlendWeights.TwoBones;
			QualitySettings.masterTextureLimit = 0;
			Debug.Log ("Middle");
			
			GameManager.Instance.GraphMemSize = GraphicMemSize.LEVEL_2;
		}
		else if (graphicsMemSize >= 90 && graphicsMemSize < 120)
		{
			// The 90–119 band applies the same settings and level as the 60–89 band; only its log
			// text differs.
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			QualitySettings.antiAliasing = 0;
			QualitySettings.blendWeights = BlendWeights.TwoBones;
			QualitySettings.masterTextureLimit = 0;
			Debug.Log ("High");
			
			GameManager.Instance.GraphMemSize = GraphicMemSize.LEVEL_2;
		}
		else if (graphicsMemSize >= 120)
		{
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			// Contains is case-sensitive, so only vendor strings holding the enum name exactly as
			// written get anti-aliasing off; other vendors get 2x MSAA.
			if(graphicsVendor.Contains(GraphicVendor.Qualcomm.ToString()))
			{
				QualitySettings.antiAliasing = 0;
			}
			else
			{
				QualitySettings.antiAliasing = 2;			
			}
			QualitySettings.blendWeights = BlendWeights.TwoBones;
			QualitySettings.masterTextureLimit = 0;
			Debug.Log ("Very High");
			
			GameManager.Instance.GraphMemSize = GraphicMemSize.LEVEL_3;
		}
		#endregion
	}
}
