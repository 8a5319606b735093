/*
 * Turns targetObj about its up axis while a drag is active, reading UICamera.lastTouchPosition
 * every frame. Each horizontal change dx becomes a yaw of -0.5 × dx × speed degrees, so a 40-pixel
 * move at speed 1 turns it -20 degrees. When the object is re-enabled, the rotation resets to 180
 * degrees.
 */
using UnityEngine;
using System.Collections;

public class horizontalSlide : MonoBehaviour
{
	public Transform targetObj;
	public float speed = 1.0f;
	public bool IsInited = false;
	bool isStartRolation = false;
	Vector2 currentPos = Vector2.zero;
	
	// Use this for initialization
	void Start ()
	{		
		StartCoroutine("CheckSlideEvent");
		IsInited = true;
	}

	void OnEnable(){
		// OnEnable also runs before the first Start, so IsInited stops a second polling coroutine
		// from being started at that point.
		if (IsInited) {
			targetObj.localRotation = Quaternion.AngleAxis (180f, Vector3.up);
			StartCoroutine ("CheckSlideEvent");
		}
	}

	void OnDisable(){
		if (IsInited) {
			StopCoroutine ("CheckSlideEvent");
		}
	}

	IEnumerator CheckSlideEvent(){
		while (true) {
			if (isStartRolation) {
				// A zero vector marks "no start point yet", so the first touch read after a drag
				// begins only sets the start point.
				if(currentPos == Vector2.zero){
					currentPos = UICamera.lastTouchPosition;
				}
				if (currentPos != UICamera.lastTouchPosition) {
					Vector2 horizontalDelta = UICamera.lastTouchPosition - currentPos;
					if (targetObj != null) {
						targetObj.localRotation = Quaternion.Euler (0, -0.5f * horizontalDelta.x * speed, 0) * targetObj.localRotation;
					}
					currentPos = UICamera.lastTouchPosition;
				}
			}
			yield return null;
		}
	}

	void OnDragStart(){
		isStartRolation = true;
	}
	void OnDragEnd(){
		isStartRolation = false;
		currentPos = Vector2.zero;
	}
}
