/*
 * Handles the pause menu buttons: continue returns to the running window and resumes the game,
 * update opens the store, and return reloads the running scene with IsDirectRunning cleared.
 */
using UnityEngine;
using Game.DataModule;

public class PauseController : BaseController <MainLogic>{

	// Use this for initialization
	public override void InitController ()
	{
		base.InitController ();
	}
	void Start () 
	{

	}

	//InformControllerMessage
	public void OnContinueClick(){
		mainLogic.OpenRunningWindow ();
		GameManager.Instance.ContinueGame ();

	}

	public void OnUpdateClick(){

		mainLogic.OpenStoreWindow ();
	}
	//InformControllerMessage
	public void OnReturnClick(){

		PlayerMyself.GetMe ().IsDirectRunning = false;
		GameManager.Instance.LoadLevel("RunningScene");
		GameManager.Instance.ContinueGame ();

	}


	
	// Update is called once per frame
	void Update () {
	
	}
}
