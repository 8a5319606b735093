/*
 * Animates material slot 13 of the scene's material array every frame. A step that ping-pongs
 * between 0 and the max offset lengths is added to the UV offsets, which wrap to 0 once they pass
 * 1. The _Wave float is set to Time.time times waveLevel.
 */
using UnityEngine;

public class SeaControl : MonoBehaviour
{
	public float MaxXOffsetLength = 0.005f;
	public float MaxYOffsetLength = 0.005f;
	public float waveLevel = 0.01f;
	float XOffsetStep;
	float YOffsetStep;
	float XOffsetValue;
	float YOffsetValue;
	SceneCore sceneCore;

	// Use this for initialization
	void Start ()
	{
		MainLogic mainLogicScript = GameObject.Find ("MainLogic").GetComponent<MainLogic> ();
		sceneCore = mainLogicScript.MainScene.GetComponent<SceneCore> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Dividing Time.time by 500 slows the ping-pong: with the 0.005 default, the step peaks at
		// 2.5 s and falls back to 0 at 5 s.
		XOffsetStep = Mathf.PingPong (Time.time / 500, MaxXOffsetLength);
		YOffsetStep = Mathf.PingPong (Time.time / 500, MaxYOffsetLength);
		XOffsetValue = XOffsetValue + XOffsetStep > 1.0f ? 0.0f : XOffsetValue + XOffsetStep;
		YOffsetValue = YOffsetValue + YOffsetStep > 1.0f ? 0.0f : YOffsetValue + YOffsetStep;
		sceneCore.materialArray [13].SetTextureOffset ("_MainTex", new Vector2 (XOffsetValue, YOffsetValue));
		sceneCore.materialArray [13].SetFloat ("_Wave", Time.time * waveLevel);
	}
}
