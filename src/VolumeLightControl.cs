/*
 * Sweeps the x texture offset of material slot 12 back and forth on a repeating 10-second cycle,
 * and turns the object to match a configured direction. Start applies a fixed tilt before the
 * direction, and InitPropData can set the direction later from the position table.
 */
using UnityEngine;

public class VolumeLightControl : MonoBehaviour,IProp
{
	private SceneCore sceneCore;
	float TotalTime = 0;

    public MoveDirection currentMoveDir = MoveDirection.RIGHT;
	public float offsetSpeed = 0.02f;
	// Use this for initialization
	void Start ()
	{
		// Start replaces the whole local rotation, so a turn from SetMoveDirection applied before
		// Start is applied again.
		transform.localEulerAngles = new Vector3 (11.6f, 0.0f, 338.2f);
		SetMoveDirection ((int)currentMoveDir);
		MainLogic mainLogicScript = GameObject.Find ("MainLogic").GetComponent<MainLogic> ();
		sceneCore = mainLogicScript.MainScene.GetComponent<SceneCore> ();
	}

	public void InitPropData(int propID) {
		JaldeLio.Table.Tab_PropsPostionConfig propData = JaldeLio.Table.TableManager.GetPropsPostionConfigByID (propID);
		SetMoveDirection (propData.ProOrientation);
	}
	
	/// <summary>
	/// Only LEFT changes the rotation. RIGHT and any other value keep the current rotation.
	/// </summary>
	public void SetMoveDirection(int DirectionID){
		currentMoveDir = (MoveDirection)DirectionID;
		switch (currentMoveDir) {
		case MoveDirection.LEFT:
			transform.localRotation = Quaternion.AngleAxis (180f, Vector3.up);
			break;
		case MoveDirection.RIGHT:
			break;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// For 5 s the offset grows by offsetSpeed per second, then it shrinks for 5 s; at 0.02
		// that is 0.1 each way. The frame that reaches 10 only resets the timer.
		TotalTime += Time.deltaTime;
		if(TotalTime >= 0 && TotalTime < 5)
		{
			sceneCore.materialArray[12].mainTextureOffset += new Vector2(offsetSpeed * Time.deltaTime, 0);
		}else if(TotalTime >= 5 && TotalTime < 10)
		{
			sceneCore.materialArray[12].mainTextureOffset -= new Vector2(offsetSpeed * Time.deltaTime, 0);
		}else if(TotalTime >= 10){
			TotalTime = 0;
		}
	}
}
