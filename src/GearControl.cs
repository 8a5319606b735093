/*
 * Turns a gear to face left from its configured orientation and uses two flags to follow the
 * player's role in and out of SoundDistance along z. The coroutine waits until the player first
 * comes within range, then waits until the player leaves it, and then ends. After that the flags
 * stay set, so the gear never rearms.
 */
using System.Collections;
using UnityEngine;

public class GearControl : MonoBehaviour, IObstacle
{
    public MoveDirection currentMoveDir = MoveDirection.RIGHT;
    public float SoundDistance = 38.0f;
    private bool bIsPlay = false;
    private bool bIsStop = true;

    void Start() 
    {
        StartCoroutine(View(SoundDistance));
    }

    public void InitObstacleData(int obstacleID)
    {
        JaldeLio.Table.Tab_ObstaclePostionConfig _obsConfig = JaldeLio.Table.TableManager.GetObstaclePostionConfigByID(obstacleID);
        SetMoveDirection(_obsConfig.ObsOrientation);
    }

    public void SetMoveDirection(int DirectionID)
    {
        currentMoveDir = (MoveDirection)DirectionID;
        
        switch(currentMoveDir)
        {
            case MoveDirection.LEFT:
                // RIGHT is the unrotated default; LEFT turns the gear 180 degrees about the up
                // axis in local space.
                transform.localRotation = Quaternion.AngleAxis(180,Vector3.up);
                break;
            case MoveDirection.RIGHT:
                break;
        }
    }

    private IEnumerator View(float Dis) 
    {
        // bIsStop starts true and is set false only together with bIsPlay, so the second loop runs
        // only after the first has ended.
        while (!bIsPlay) 
        {
            if (PlayerCore.Role != null)
            {
                if (Mathf.Abs (PlayerCore.Role.transform.position.z - this.transform.position.z) < Dis)
                {
                    bIsPlay = true;
                    bIsStop = false;
                }
            }
            
            yield return new WaitForSeconds (0.01f);
        }

        while (!bIsStop) 
        {
            if (PlayerCore.Role != null)
            {
                // The test is strictly greater than, so a player exactly at Dis counts as neither
                // entering nor leaving.
                if (Mathf.Abs (PlayerCore.Role.transform.position.z - this.transform.position.z) > Dis)
                {
                    bIsStop = true;
                }
            }
            
            yield return new WaitForSeconds (0.01f);
        }
    }
}
