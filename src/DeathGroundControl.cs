/*
 * When the player enters this trigger, it calls PlayerCore.FallDown, saves the camera rotation for
 * revival and sets SmoothFollow.isNeedLookAt.
 */
using UnityEngine;

public class DeathGroundControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider collider){
		if(collider.tag.Equals("Player")&&PlayerCore.Role!=null){
			PlayerCore.Instance.FallDown();
			PlayerCore.ReviveCameraQuater=Camera.main.transform.rotation;
			Camera.main.GetComponent<SmoothFollow>().isNeedLookAt=true;
		}
	
	}

}
