/*
 * Each coin spins in its own coroutine, and while PlayerCore.isMag or PlayerCore.isTitan is set it
 * is pulled toward the player once within 8 units. A shared counter staggers the coins' starting
 * angles.
 */
using UnityEngine;
using System.Collections;

public class CoinRotation : MonoBehaviour
{
	static int index = 0;
	// Use this for initialization
	void Start ()
	{
		index++;
		// The third coin to start turns 3 * 18 = 54 degrees, and the counter never resets.
		transform.localRotation = Quaternion.AngleAxis (index * 18, Vector3.up);
		StartCoroutine (RotationMyself ());
	}

	IEnumerator RotationMyself ()
	{
		while(true){
			transform.Rotate (Vector3.up * Time.deltaTime*140 );
			if(PlayerCore.isMag||PlayerCore.isTitan){
				if(Vector3.Distance(transform.position,PlayerCore.Role.transform.position)<8){
					transform.LookAt(PlayerCore.Role.transform.position+new Vector3(0,1,0));
					transform.position+=Vector3.Normalize(PlayerCore.Role.transform.position+new Vector3(0,1,0)-transform.position)*0.8f;
				}
			}
			yield return new WaitForSeconds(Time.deltaTime);
		}
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
