using UnityEngine;

public class EffectControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void PlayEffectFinished(){
		// Destroys the whole effect object once its playback reports finished.
		Object.Destroy(gameObject);	
	}
	
}
