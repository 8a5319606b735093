/*
 * Builds the end-of-run screen. Start resumes the game, dresses the result model, shows the run's
 * distance, coins, kills and a rank figure, and merges the distance into the player's six best
 * records. OnEnable dresses the model again once Start has run.
 */
using UnityEngine;
using Game.DataModule;

public class ResultController : BaseController <MainLogic>{
	
	public UILabel PlayerCoin;
	public UILabel RunDistance;
	public UILabel RunCoin;
	public UILabel KillNum;
	public UILabel RankValue;
	public GameObject Role;
	bool IsInited = false;
	// Use this for initialization
	public override void InitController ()
	{
		base.InitController ();
	}
	void Start () {
		GameManager.Instance.ContinueGame ();
		InitRole ();
		RunDistance.text = PlayerCore.RunningDistance.ToString();
		RunCoin.text = PlayerCore.TotalCoinValue.ToString();
		PlayerCoin.text = PlayerMyself.GetMe().Money.ToString();
		KillNum.text = PlayerCore.iTotalKillNum.ToString();
		RankValue.text = CalculateFakeRank().ToString();

		int[] temp_array = PlayerMyself.GetMe().RecordArray;
		int temp_index = -1;
		// Records are kept in descending order. The distance goes into the first slot it strictly
		// beats, lower entries shift down and the sixth drops off: [900,700,500,300,200,100] with
		// 600 becomes [900,700,600,500,300,200]. A distance equal to a record goes after it.
		for (int i = 0; i != 6; i++) {
			if(PlayerCore.RunningDistance > temp_array[i]){
				temp_index = i;
				break;
			}
		}
		if(temp_index != -1)
		{
			for(int i= 5;i>temp_index;i--)
			{	
				temp_array[i] = temp_array[i-1];
			}
			
			temp_array[temp_index] = PlayerCore.RunningDistance;
		}
		PlayerMyself.GetMe().RecordArray = temp_array;
		IsInited = true;
	}

	void OnEnable()
	{
		// Start dresses the model on first show, so OnEnable does it again only on later enables.
		if(IsInited)
			InitRole ();
	}
	void InitRole()
	{
		if(Role == null)
			return;
		
		// All models and equipment are children of the ailun object under Role; entries named
		// "null" have no object and are skipped.
		SkinnedMeshRenderer role_smr = Role.transform.FindChild ("ailun/R001").GetComponent<SkinnedMeshRenderer> ();

		JaldeLio.Table.Tab_RoleConfig roleConfig = JaldeLio.Table.TableManager.GetRoleConfigByID (PlayerMyself.GetMe ().currentRoleID);
		foreach (RoleData role in PlayerMyself.GetMe ().RoleDataList) {
			if (role.avatar_3dName == "null") {
							
			} else if (role.avatar_3dName == roleConfig.Avatar3d) {
				Role.transform.FindChild ("ailun/" + role.avatar_3dName).gameObject.SetActive (true);
				
				if (role.extra_wearing != "null") {
					Role.transform.FindChild ("ailun/" + role.extra_wearing).gameObject.SetActive (true);
				}
			} else {
				Role.transform.FindChild ("ailun/" + role.avatar_3dName).gameObject.SetActive (false);
				
				if (role.extra_wearing != "null") {
					Role.transform.FindChild ("ailun/" + role.extra_wearing).gameObject.SetActive (false);
				}			
			}
		}
		int currentClothID = roleConfig.GetClothbyIndex(PlayerMyself.GetMe ().currentClothID);
		JaldeLio.Table.Tab_ClothesConfig currentCloth = JaldeLio.Table.TableManager.GetClothesConfigByID(currentClothID);
		string cloth3d = currentCloth.Cloth3d;
		// The current cloth, found through the current role's cloth slot, becomes the main texture
		// of the R001 renderer's material.
		role_smr.material.mainTexture = ResourceManager.Instance.LoadTextureObject (ResourceManager.ResourcePath.Clothes, cloth3d);
		PlayerCore.currentSex = roleConfig.SexId;

		JaldeLio.Table.Tab_EquipConfig currentEquip = JaldeLio.Table.TableManager.GetEquipConfigByID(PlayerMyself.GetMe ().currentEquipID);
		foreach(EquipData equip in PlayerMyself.GetMe().EquipDataList)
		{
			if (equip.equipEntiry_Name == "null") {
				
			} else if (equip.equipEntiry_Name == currentEquip.Equip3d) {
				Role.transform.FindChild ("ailun/" + equip.equipEntiry_Name).gameObject.SetActive (true);
			} else {
				Role.transform.FindChild ("ailun/" + equip.equipEntiry_Name).gameObject.SetActive (false);
			}
		}
	}
	void Update ()
	{

	}
	public void OnRestartClick(){
		// Restart and return both reload the running scene and differ only in the IsDirectRunning
		// flag they set first.
		PlayerMyself.GetMe ().IsDirectRunning = true;
		GameManager.Instance.LoadLevel("RunningScene");
	
	}
	
	public void OnReturnClick(){
		PlayerMyself.GetMe ().IsDirectRunning = false;
		GameManager.Instance.LoadLevel("RunningScene");
	}

	public void OnStoreClick(){
		mainLogic.OpenStoreWindow ();
	}
	public void OnPaymentClick(){
		mainLogic.OpenPaymentWindow ();
	}
	public void OnGambleClick(){
		mainLogic.OpenGambleWindow ();

	}

	/// <summary>
	/// Returns the distance plus a random 0–999, divided by 1000, while that sum is under 60000,
	/// otherwise 99.9; for example, distance 12000 with 500 drawn gives 12.5.
	/// </summary>
	private float CalculateFakeRank()
	{
		int distance = PlayerCore.RunningDistance;
		int rand = Random.Range(0, 1000);

		float result;

		if ((distance + rand) / 60000f < 1) 
		{
			result = (distance + rand)/1000f;
		}
		else
		{
			result = 99.9f;
		}
		
		return result;
	}
}
