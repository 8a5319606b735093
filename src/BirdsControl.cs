/*
 * A bird prop that takes its facing from a table row and starts on Idle. It polls the player's z
 * distance until the player is within fViewDistance, then cries once and plays fly. The loop ends
 * after that first sighting, so the bird reacts only once.
 */
using UnityEngine;
using System.Collections;

public class BirdsControl : MonoBehaviour , IProp {

    public float fViewDistance = 25f;

    private bool bIsSee; // is player see this bird
    private bool bIsSoundPlayed;
    public MoveDirection currentMoveDir = MoveDirection.RIGHT;

	// Use this for initialization
	void Start () {
        animation.Play("Idle");
        StartCoroutine(View(fViewDistance));
	}

    public void InitPropData(int propID)
    {
        JaldeLio.Table.Tab_PropsPostionConfig propsPostionConfig = JaldeLio.Table.TableManager.GetPropsPostionConfigByID(propID);
        SetMoveDirection(propsPostionConfig.ProOrientation);
    }

    public void SetMoveDirection(int DirectionID)
    {
        currentMoveDir = (MoveDirection)DirectionID;

        switch (currentMoveDir)
        {
            // LEFT and RIGHT turn the bird to -90 and 90 degrees about y; any other value leaves
            // the rotation as authored.
            case MoveDirection.LEFT:
                {
                    transform.localRotation = Quaternion.AngleAxis(-90, Vector3.up);
                }
                break;
            case MoveDirection.RIGHT:
                {
                    transform.localRotation = Quaternion.AngleAxis(90, Vector3.up);
                }
                break;
        }
    }

    IEnumerator View(float dis)
    {
        // Checks every 0.01 s. With the default of 25, the bird reacts once the player's z is less
        // than 25 units away, ahead or behind, since Abs is used.
        while (bIsSee == false)
        {
            if (PlayerCore.Role != null)
            {
                if (Mathf.Abs(PlayerCore.Role.transform.position.z - this.transform.position.z) < dis)
                {
                    // bIsSoundPlayed limits each bird to one cry; the first sight ends the loop.
                    if (!bIsSoundPlayed)
                    {
                        SoundManager.Instance.PlaySound("Bird",false);
                        bIsSoundPlayed = true;
                    }
                    animation.Play("fly");
                    bIsSee = true;
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
    }
}
