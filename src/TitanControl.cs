/*
 * Drives a walking obstacle that reacts to the player's distance along z. The View coroutine polls
 * every 0.01 s: it enables step effects and walks the obstacle, and when the obstacle faces BACK
 * it starts a one-time grab or gives the player a one-time punch target. Grab outcomes,
 * knock-away, death and step effects arrive through public methods. Side decisions use world x:
 * below -0.5 counts as left, above 0.5 as right, and between those values no side animation fires.
 */
using UnityEngine;
using System.Collections;

public class TitanControl : MonoBehaviour,IObstacle
{
	public Transform NeckTransform;
	public Transform FaceTransform;
	public GameObject blood;
	/// <summary>
	/// Distance along z at which walking starts. Twice this distance turns on step effects, and
	/// both step methods scale their distance bands from it.
	/// </summary>
	public float ViewDistance;
	bool isDead = false;
	bool isStartSound = false;
	bool isKnocked = false;
	public float titanSpeed = 5f;
	bool bCatched = false;
	IKControl ikControl;
	#region  boss受击管理模块
	public HandControl LeftHandControl;
	public HandControl RightHandControl;
	bool bIshandBleeding = false; 
	#endregion
	
	bool isLeftKnock = true;
    /// <summary>
    /// Translate works in local space by default, so the rotation set by SetMoveDirection decides
    /// where this vector points.
    /// </summary>
    Vector3 DirectionVec = Vector3.back;
    public MoveDirection currentMoveDir = MoveDirection.BACK;//当前移动方向
	[HideInInspector]
	public HandType currentHandType; 
	Animator titanAnimator;
	/// <summary>
	/// Seconds of grab lead time. View multiplies it by PlayerCore.RoleSpeed, so at a speed of 10
	/// the grab starts 13.5 units away.
	/// </summary>
	public const float catchAnimationTime = 1.35f;
	public MoveDirection CurrentMoveDir {
		get {
			return currentMoveDir;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		titanAnimator = this.gameObject.GetComponentInChildren<Animator> ();
		this.gameObject.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
		ikControl = GetComponentInChildren<IKControl> ();
		// The hand side comes from the spawn x. An obstacle between -0.5 and 0.5 gets neither IK
		// target and keeps its current hand type.
		if (transform.position.x < -0.5f) {
			ikControl.bIsRightHand = true;
			if (PlayerCore.Role != null) {
				ikControl.RightHandObj = PlayerCore.Role.transform.FindChild ("RightHandlePos");
			} 
			currentHandType = HandType.RIGHT_HAND;
		} else if (transform.position.x > 0.5f) {
			ikControl.bIsRightHand = false;
			if (PlayerCore.Role != null) {
				ikControl.LeftHandObj = PlayerCore.Role.transform.FindChild ("LeftHandlePos");
			}
			currentHandType = HandType.LEFT_HAND;
		}
		StartCoroutine (View (ViewDistance));
		NeckTransform.gameObject.SetActive (false);
	}

	public void InitObstacleData(int obstacleID) {
		JaldeLio.Table.Tab_ObstaclePostionConfig obstacleData = JaldeLio.Table.TableManager.GetObstaclePostionConfigByID (obstacleID);
		SetMoveDirection (obstacleData.ObsOrientation);
	}

	/// <summary>
	/// The id is cast straight to MoveDirection. FORWARD and any unlisted value leave the rotation
	/// unchanged.
	/// </summary>
	public void SetMoveDirection(int DirectionID){
		currentMoveDir = (MoveDirection)DirectionID;
		switch (currentMoveDir) {
		case MoveDirection.FORWARD:
			break;
		case MoveDirection.BACK:
			transform.localRotation = Quaternion.AngleAxis (180f, Vector3.up);
			break;
		case MoveDirection.LEFT:
			transform.localRotation = Quaternion.AngleAxis (90f, Vector3.up);
			break;
		case MoveDirection.RIGHT:
			transform.localRotation = Quaternion.AngleAxis (-90f, Vector3.up);
			break;
		}
	}

	IEnumerator View (float distance)
	{	
		while (true) {
			if (PlayerCore.Role != null) {
				if (Mathf.Abs (PlayerCore.Role.transform.position.z - this.transform.position.z) < 2f * distance) {
					isStartSound = true;
				}
			}
			
			if (PlayerCore.Role != null) {
				if (Mathf.Abs (PlayerCore.Role.transform.position.z - this.transform.position.z) < distance) {
					StartMove ();
				}
			}

			if(PlayerCore.Role != null && currentMoveDir == MoveDirection.BACK){
				float catchDis = PlayerCore.RoleSpeed * catchAnimationTime; 
				// bCatched is set even when x is between -0.5 and 0.5 and no grab trigger fires,
				// so an obstacle in that range never grabs.
				if( !PlayerCore.isTitan && !PlayerCore.isUndead && !bCatched){
					if(Mathf.Abs(PlayerCore.Role.transform.position.z - this.transform.position.z) < catchDis){
						if(transform.position.x < -0.5f){
							titanAnimator.SetTrigger("LeftCatch");
						}else if(transform.position.x > 0.5f){
							titanAnimator.SetTrigger("RightCatch");
						}

						bCatched = true;
					}
				}

				// Punch range is RoleSpeed × 0.75, for example 7.5 units at speed 10. isKnocked
				// limits each obstacle to one punch.
				float punchDis = PlayerCore.RoleSpeed * 0.75f;
				if(PlayerCore.isTitan && !isKnocked){
					if(Mathf.Abs(PlayerCore.Role.transform.position.z - this.transform.position.z) < punchDis){

						// The punch is aimed at FaceTransform. Any x not below -0.5, including the
						// middle range, counts as the right side.
						PlayerCore.Role.transform.FindChild("R501").GetComponent<TargetControl>().punchTarget = FaceTransform;
						if(transform.position.x < -0.5f){
							PlayerCore.Instance.PlayerPunch(true);
						} else {
							PlayerCore.Instance.PlayerPunch(false);
						}
						isKnocked = true;
					}
				}
			}
			yield return new WaitForSeconds (0.01f);
		}
	}

	void StartMove ()
	{
		if (!NeckTransform.gameObject.activeSelf) {
			if (currentMoveDir == MoveDirection.BACK) {
				NeckTransform.gameObject.SetActive (true);
			}
		}
		// Step length is deltaTime × titanSpeed × the Animator's RunSpeed. At 0.02 s, speed 5 and
		// RunSpeed 1, the obstacle moves 0.1 units.
		if (!isDead)
			transform.Translate (DirectionVec * Time.deltaTime * titanSpeed * titanAnimator.GetFloat ("RunSpeed"));
	}

	void OnTriggerEnter (Collider collider)
	{
		// Only a player that is not flying kills an obstacle facing BACK. isDead is set at once so
		// repeat contacts do nothing, and Dead runs 0.28 s later.
		if (collider.tag.Equals ("Player")) {
			if (currentMoveDir == MoveDirection.BACK) {
				if (!isDead) {
					if (!PlayerCore.isFly) {
						PlayerCore.isHitTitan = true;
						isDead = true;
						Invoke ("Dead", 0.28f);
					}
				}
			}
		}
	}

	public void RemoveAimHelp ()
	{
		NeckTransform.gameObject.particleSystem.Stop ();
	}

	public void Bleeding ()
	{
		blood.particleSystem.Play ();
	}
	
	/// <summary>
	/// Plays the death effects and deactivates the object 1.5 s later, which is 1.78 s after
	/// contact when reached from OnTriggerEnter.
	/// </summary>
	public void Dead ()
	{
		titanAnimator.SetTrigger ("Die");
		blood.particleSystem.Play ();
		SoundManager.Instance.PlaySound("TitanDead", false, false, 1f);
		Invoke ("disappear", 1.5f);
	}
	
	public void disappear ()
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Let d be the z distance and V be ViewDistance. For 1.2V &lt; d &lt; 1.8V this plays volume
	/// 0.2 with shake 6, for 0.5V &lt; d ≤ 1.2V volume 0.6 with shake 7, and for d ≤ 0.5V full
	/// volume with shake 8. With V = 10, d = 15 falls in the first band, and d ≥ 18 plays nothing.
	/// </summary>
	public void PlayLeftStepEffect(){
		if(isStartSound && !isDead){
			if (Mathf.Abs (PlayerCore.Role.transform.position.z - this.transform.position.z) > ViewDistance * 1.2f) {
				if( Mathf.Abs (PlayerCore.Role.transform.position.z - this.transform.position.z) < ViewDistance * 1.8f) {
					SoundManager.Instance.PlaySound ("TitanLeftStep", false, true, 0.2f);
					Camera.main.GetComponent<CameraControl> ().setCameraShakeImpulseValue (6);
				} 
			} else if(Mathf.Abs(PlayerCore.Role.transform.position.z - this.transform.position.z) > ViewDistance * 0.5f){
				if(Mathf.Abs(PlayerCore.Role.transform.position.z - this.transform.position.z) <= ViewDistance * 1.2f){
					SoundManager.Instance.PlaySound("TitanLeftStep", false, true, 0.6f);
					Camera.main.GetComponent<CameraControl>().setCameraShakeImpulseValue(7);
				}
			}else if(Mathf.Abs(PlayerCore.Role.transform.position.z - this.transform.position.z) <= ViewDistance * 0.5f){
				SoundManager.Instance.PlaySound("TitanLeftStep",false,true,1f);
				Camera.main.GetComponent<CameraControl>().setCameraShakeImpulseValue(8);
			}
		}
	}

	/// <summary>
	/// Uses the same scheme with its own bands: for 0.8V &lt; d &lt; 1.4V volume 0.5 with shake 6,
	/// for 0.5V &lt; d ≤ 0.8V volume 0.8 with shake 1, and for d ≤ 0.4V full volume with shake 4.
	/// </summary>
	public void PlayRightStepEffect(){
		if(isStartSound && !isDead){
			if(Mathf.Abs(PlayerCore.Role.transform.position.z - this.transform.position.z) > ViewDistance * 0.8f){
				if(Mathf.Abs(PlayerCore.Role.transform.position.z - this.transform.position.z) < ViewDistance * 1.4f) {
					SoundManager.Instance.PlaySound ("TitanRightStep", false, true, 0.5f);
					Camera.main.GetComponent<CameraControl> ().setCameraShakeImpulseValue (6);
				}
			} else if(Mathf.Abs(PlayerCore.Role.transform.position.z - this.transform.position.z) > ViewDistance * 0.5f){
				if(Mathf.Abs(PlayerCore.Role.transform.position.z - this.transform.position.z) <= ViewDistance * 0.8f){
					SoundManager.Instance.PlaySound("TitanRightStep", false, true, 0.8f);
					Camera.main.GetComponent<CameraControl>().setCameraShakeImpulseValue(1);
				}
			} else if(Mathf.Abs(PlayerCore.Role.transform.position.z - this.transform.position.z) <= ViewDistance * 0.4f){
				SoundManager.Instance.PlaySound("TitanRightStep",false,true,1f);
				Camera.main.GetComponent<CameraControl>().setCameraShakeImpulseValue(4);
			}
		}
	}

	//进入抓取检测动作帧
	public void CatchingCalculate(){
		// Opens a 0.8 s window. Unless CatchingSucessed cancels it first, the failed-grab
		// animation plays when the window closes.
		Invoke ("PlayCatchedFailed", 0.8f);
	}
	
	//判断角色是否躲闪成功，否则捉住
	public void CatchingSucessed(){
		Debug.Log ("CatchingSucessed");
		CancelInvoke ("PlayCatchedFailed");
		if (transform.position.x < -0.5f) {
			titanAnimator.SetTrigger ("LeftCatchSucessed");
		} else if(transform.position.x > 0.5f){
			titanAnimator.SetTrigger ("RightCatchSucessed");
		}
	}

	void PlayCatchedFailed(){
		if (transform.position.x < -0.5f) {
			titanAnimator.SetTrigger ("LeftCatchFailed");
		} else if(transform.position.x > 0.5f){
			titanAnimator.SetTrigger ("RightCatchFailed");
		}
	}

	//Titan响应角色攻击事件，点击触发被击飞
	public void PlayLeftAway(){
		isLeftKnock = true;
		StartCoroutine (PlayKnockAnimation ());
		titanAnimator.SetTrigger ("LeftAway");
	}

	//Titan响应角色攻击事件，点击触发被击飞
	public void PlayRightAway(){
		isLeftKnock = false;
		StartCoroutine (PlayKnockAnimation ());
		titanAnimator.SetTrigger ("RightAway");
	}

	public void StartKnockAniamtion(){

	}

	/// <summary>
	/// Runs for 100 frames. In total the position moves 50 units sideways, 2 up and 80 back, and
	/// the shrinking angle 8/(i+1) adds up to about 41.5 degrees of tumble. A left knock moves
	/// toward +x.
	/// </summary>
	IEnumerator PlayKnockAnimation(){
		for (int i = 0; i != 100; ++i) {
			if (!isLeftKnock) {
				transform.position += new Vector3 (-0.5f, 0.02f, -0.8f);
				transform.Rotate (new Vector3 (0.5f, 0f, -1f), 8f / (i + 1));
			} else {
				transform.position += new Vector3 (0.5f, 0.02f, -0.8f);
				transform.Rotate (new Vector3 (0.5f, 0f, -1f), -8f / (i + 1));
			}
			yield return null;
		}
	}

	public void CatchPlayerFinished(){
		// After one second the player is marked as caught and the hand check starts.
		Invoke ("BePlayerCatched", 1f);
	}

	void BePlayerCatched(){
		PlayerCore.Instance.PlayerCatched ();
		// 玩家角色被抓取的时候开始检测是否玩家是否被抓穿
		StartCoroutine (CheckPlayerRaid ());

	}

	/// <summary>
	/// Polls every 0.01 s. If PlayerCore.bIsRaid never turns true, the loop keeps waiting until the
	/// object is deactivated. The hand it uses follows currentHandType as set in Start.
	/// </summary>
	IEnumerator CheckPlayerRaid(){
		while(!bIshandBleeding){
			if(PlayerCore.bIsRaid){
				if(currentHandType == HandType.LEFT_HAND){
					LeftHandControl.Bleeding();
				}else if(currentHandType == HandType.RIGHT_HAND){
					RightHandControl.Bleeding();
				}
				bIshandBleeding = true;
			}
			yield return new WaitForSeconds(0.01f);
		}
	}
}
