using UnityEngine;

/// <summary>
/// Image effect: the white flash of the giant transformation. FlashAmount is the flash strength
/// the shader would add to the picture; the role's StartTranslate drives it.
/// </summary>
public class FlashEffect : MonoBehaviour {

	public float FlashAmount = 0.0f;
}
