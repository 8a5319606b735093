/*
 * Throws an actor aside once when it is hit, and can later tip it over and detach it from its
 * parent. DisappearWay picks a side from the world x position, starts the FlyAway motion, plays a
 * sound and reports the actor type to PlayerCore. The bIsHit flag turns every later call into a
 * no-op. FlyAway and the OutOfCamera sequence started by SlipOff both read bIsLeft, so the side
 * chosen at the hit also steers the later slide.
 */
using UnityEngine;
using System.Collections;

public class ScarecrowControl : MonoBehaviour, IDisappear
{
	[HideInInspector]
	public bool bIsHit = false;
	/// <summary>
	/// This is left unchanged when the hit happens with x between -0.1 and 1, so in that case it
	/// keeps its earlier value, which is true by default.
	/// </summary>
	bool bIsLeft = true;
	public float fPosXValue = 0.01f;
	public float fPosYValue = 0.25f;
	public float fOriginAngle = 15f;
	public float fAngleValue = 36f;
    public ACTOR_TYPE m_ActorType = ACTOR_TYPE.SCARECROW;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void DisappearWay (Vector3 direction)
	{

		if (bIsHit)
			return;

		if (transform.position.x > 1f) {
			bIsLeft = true;
			transform.Rotate (Vector3.forward, fOriginAngle, Space.Self);
		} else if (transform.position.x < -0.1f) {
			bIsLeft = false;
			transform.Rotate (Vector3.forward, -fOriginAngle, Space.Self);
		}
		Debug.Log ("direction:" + direction);
		StartCoroutine (FlyAway (direction));
		bIsHit = true;
		SoundManager.Instance.PlaySound ("Airhit", false);
        PlayerCore.Instance.OnHitActor((int)m_ActorType);
		
	}
	
	IEnumerator FlyAway (Vector3 direction)
	{
		// With the default values, the ten steps lift the actor 2.5 units, shift it 0.1 in x and
		// spin it a full 360 degrees about local Y.
		for (int i = 0; i != 10; ++i) {
			if (bIsLeft) {
				transform.position += new Vector3 (-fPosXValue, fPosYValue, 0f);
				transform.Rotate (new Vector3 (0f, 1f, 0f), fAngleValue, Space.Self);
			} else {
				transform.position += new Vector3 (fPosXValue, fPosYValue, 0f);
				transform.Rotate (new Vector3 (0f, 1f, 0f), -fAngleValue, Space.Self);
			}
			yield return new WaitForSeconds (0.001f);
		}
        
	}
	
	public void SlipOff ()
	{
		StartCoroutine (OutOfCamera ());
	}
	
	/// <summary>
	/// After a 0.2 s pause the actor turns -20 degrees, then turns +20 while sliding 0.05 in local
	/// x, then turns -80. Unparenting at the end keeps its world position.
	/// </summary>
	IEnumerator OutOfCamera ()
	{
		yield return new WaitForSeconds (0.2f);
		for (int i = 0; i != 10; ++i) {
			if (bIsLeft) {
				transform.Rotate (new Vector3 (0f, 1f, 0f), -2f, Space.Self);
			} else {
				transform.Rotate (new Vector3 (0f, 1f, 0f), -2f, Space.Self);
			}
			yield return new WaitForSeconds (0.01f);
		}
		for (int i = 0; i != 10; ++i) {
			if (bIsLeft) {
				transform.Rotate (new Vector3 (0f, 1f, 0f), 2f, Space.Self);
				transform.localPosition = transform.localPosition + new Vector3 (-0.005f, 0f, 0f);
			} else {
				transform.Rotate (new Vector3 (0f, 1f, 0f), 2f, Space.Self);
				transform.localPosition = transform.localPosition + new Vector3 (0.005f, 0f, 0f);
			}
			yield return new WaitForSeconds (0.01f);
		}
		for (int i = 0; i != 10; ++i) {
			if (bIsLeft) {
				transform.Rotate (new Vector3 (0f, 1f, 0f), -8f, Space.Self);
			} else {
				transform.Rotate (new Vector3 (0f, 1f, 0f), -8f, Space.Self);
			}
			yield return new WaitForSeconds (0.001f);
		}
		
		transform.parent = null;
		yield return null;
		
	}
}
