/*
 * While PlayerCore.isUndead is set, any collider on the Obstacle or CornerstoneSP layer that
 * touches this trigger is switched into a trigger itself.
 */
using UnityEngine;

public class CollectorControl : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter (Collider collider)
	{
		if (PlayerCore.isUndead) {
			if (collider.gameObject.layer == LayerMask.NameToLayer ("Obstacle") || collider.gameObject.layer == LayerMask.NameToLayer ("CornerstoneSP")) {
				collider.isTrigger = true;

			}
		
		}
	}

	void OnTriggerStay (Collider collider)
	{
		// Checking on stay catches colliders that entered before isUndead was set, and nothing
		// here switches them back.
		if (PlayerCore.isUndead) {
			if (collider.gameObject.layer == LayerMask.NameToLayer ("Obstacle") || collider.gameObject.layer == LayerMask.NameToLayer ("CornerstoneSP")) {
				collider.isTrigger = true;
			}
		}
	}

	void OnTriggerExit(Collider collider){

	}
}
