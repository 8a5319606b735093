/*
 * Scrolls the texture of material slot 7 downward by 0.05 every frame. The offset wraps to 0 once
 * another step would pass 1, so the scroll speed depends on frame rate.
 */
using UnityEngine;

public class UVanimation : MonoBehaviour
{
	const float offsetStep = 0.05f;
	float offsetValue = 0f;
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
		offsetValue = offsetValue + offsetStep > 1.0f ? 0.0f : offsetValue + offsetStep;
		sceneCore.materialArray [7].mainTextureOffset = new Vector2 (0, -offsetValue);
	}
}
