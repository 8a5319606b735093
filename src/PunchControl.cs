using UnityEngine;

public class PunchControl : MonoBehaviour {

    //To contain current PunchType
    public PunchType currentPunchType;

    //To reference TargetControl
    public TargetControl targetControl;

    //To reference playerControl
    public PlayerControl playerControl;


	// Use this for initialization
	void Start () {
	
	}
	
   



    //To confirm that whether it collided with Titan's face
    void OnTriggerEnter(Collider other)
    {
        // Clearing isStartPunch on contact stops TargetControl from pulling the hand toward the
        // target after the hit.
        if (other.tag.Equals("TitanFace"))
        {
            targetControl.isStartPunch = false;

            // The sides are mirrored: a right punch hits the left face.
            if (currentPunchType == PunchType.RIGHT_PUNCH)
            {
                other.GetComponent<FaceControl>().LeftFaceBeHit();
            }
            else
            {
                other.GetComponent<FaceControl>().RightFaceBeHit();
            }
        }

    }
}
