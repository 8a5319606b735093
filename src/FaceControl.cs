/*
 * Passes a hit on the left or right face to the titan's matching away animation.
 */
using UnityEngine;

public class FaceControl : MonoBehaviour 
{
	public TitanControl titanControl;

	void Start () 
	{

	}

	public void LeftFaceBeHit()
	{
		titanControl.PlayLeftAway ();
	}
	
	public void RightFaceBeHit()
	{
		titanControl.PlayRightAway ();
	}
}
