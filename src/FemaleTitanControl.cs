/*
 * Turns a titan obstacle to face left or right from its configured orientation. When the player is
 * close enough in z for the sweep to land at the player's speed, it triggers a sweep animation. A
 * coroutine polls every 0.01 seconds for the object's whole life. The wind sound plays only once,
 * but the sweep trigger is set on every poll while the condition holds.
 */
using System.Collections;
using UnityEngine;

public class FemaleTitanControl : MonoBehaviour, IObstacle
{
    protected Animator animator;
    public MoveDirection currentMoveDir = MoveDirection.LEFT;
    private bool bIsLeft = true;

    private bool bIsSoundPlayed = false;

    public float fAnimationLength = 1.55f;

    void Start() 
    {
        // bIsLeft reflects SetMoveDirection only if InitObstacleData ran before Start; otherwise
        // it keeps its default of true and RightIdle is not triggered.
        animator = GetComponentInChildren<Animator>();

        if(!bIsLeft)
        {
            animator.SetTrigger("RightIdle");
        }

        StartCoroutine(View());
    }

    public void InitObstacleData(int obstacleID)
    {
        JaldeLio.Table.Tab_ObstaclePostionConfig _obsConfig = JaldeLio.Table.TableManager.GetObstaclePostionConfigByID(obstacleID);
        // The configured ObsOrientation is cast straight to MoveDirection in SetMoveDirection.
        SetMoveDirection(_obsConfig.ObsOrientation);
    }

    public void SetMoveDirection(int DirectionID)
    {
        // Values other than LEFT or RIGHT set currentMoveDir but leave the rotation and bIsLeft
        // unchanged.
        currentMoveDir = (MoveDirection)DirectionID;

        switch(currentMoveDir)
        {
            case MoveDirection.LEFT:
                transform.rotation = Quaternion.Euler(new Vector3(0,-66,0));
                bIsLeft = true;
                break;
            case MoveDirection.RIGHT:
                transform.rotation = Quaternion.Euler(new Vector3(0,66,0));
                bIsLeft = false;
                break;
        }
    }

    private IEnumerator View() 
    {
        while (true) 
        {
            // Distance the player covers during the sweep animation; with fAnimationLength 1.55
            // and a RoleSpeed of 10 this is 15.5.
            float fSweepDis = PlayerCore.RoleSpeed * fAnimationLength;

            if (PlayerCore.Role != null)
            {
                // The difference is signed, so the check passes whenever the player's z is less
                // than the titan's z plus fSweepDis, including when the player is behind the
                // titan.
                if(PlayerCore.Role.transform.position.z - this.transform.position.z < fSweepDis)
                {
                    if(bIsLeft)
                    {
                        if(!bIsSoundPlayed)
                        {
                            SoundManager.Instance.PlaySound("Wind", false, false, 1f);
                            bIsSoundPlayed = true;
                        }
                        animator.SetTrigger("LeftSweep");
                    }
                    else
                    {
                        if(!bIsSoundPlayed)
                        {
                            SoundManager.Instance.PlaySound("Wind", false, false, 1f);
                            bIsSoundPlayed = true;
                        }
                        animator.SetTrigger("RightSweep");
                    }
                }
            }
            
            yield return new WaitForSeconds (0.01f);
        }
    }
}
