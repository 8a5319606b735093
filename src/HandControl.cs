/*
 * Handles a titan hand catching the player. On trigger contact, if this hand matches the titan's
 * current hand and the titan is moving back, the player is eaten, IK turns on and the camera
 * closes in on the hand. After 0.2 seconds the player is parented to the hand. Bleeding later
 * releases IK and, 0.5 seconds on, returns the camera and frees the player.
 */
using UnityEngine;

public class HandControl : MonoBehaviour 
{
    public TitanControl titanControl;
    public IKControl ikControl;

	public HandType handType;
	public GameObject blood;

    private bool bIsCatched = false;

	void Start () 
    {
        if(titanControl == null || ikControl == null)
        {
            Debug.LogError("Need Titan!");
        }
	}

    private void OnTriggerEnter(Collider collider)
    {
        // bIsCatched is never reset here, so each hand catches at most once.
        if (collider.tag.Equals ("Player") && !PlayerCore.isTitan && !PlayerCore.isUndead && handType == titanControl.currentHandType
            && titanControl.currentMoveDir == MoveDirection.BACK && !bIsCatched)
        {
            //开始捕食
            PlayerCore.Instance.PlayerBeEat();

            ikControl.ikActive = true;

            //摄像机拉近
            Camera.main.GetComponent<SmoothFollow>().isNeedSmooth = true;
            Camera.main.GetComponent<SmoothFollow>().distance = 5;
            Camera.main.GetComponent<SmoothFollow>().target = this.transform;

            // Invoke takes the method name as a string, so renaming CatchedEffect breaks this call
            // without a compile error.
            Invoke("CatchedEffect", 0.2f);
            bIsCatched = true;
        }
    }

    public void Bleeding()
    {
	    if (handType == titanControl.currentHandType)
		{
			blood.particleSystem.Play ();	
		}

		ikControl.ikActive = false;

		Invoke ("EscapeEffect", 0.5f);
    }

	private void EscapeEffect()
	{
		Camera.main.GetComponent<SmoothFollow>().target = PlayerCore.Role.transform.FindChild("CamTarget");
		Camera.main.GetComponent<SmoothFollow>().isNeedSmooth = false;
		Camera.main.GetComponent<SmoothFollow>().distance = PlayerCore.NearCameraDistance;

		// Unparenting lets the player move independently of the hand again before Escape runs.
		PlayerCore.Role.transform.parent = null;

		PlayerCore.Instance.Escape();
	}

	private void CatchedEffect()
	{
		PlayerCore.Role.transform.parent = this.transform;
		titanControl.CatchingSucessed ();
	}
}
