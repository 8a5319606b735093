/*
 * An obstacle that takes its facing and a random activation from a table row. If it is activated,
 * it waits until the player comes within fViewDistance along z, then fires its Active animation,
 * plays its optional sound and enables DeadBox. InitObstacleData must run before Start, because
 * Start reads bIsNeedActive only once.
 */
using UnityEngine;
using System.Collections;

public class ActiveObstacleControl : MonoBehaviour , IObstacle {

    protected Animator animator;
    public MoveDirection currentMoveDir = MoveDirection.LEFT;

    public float fViewDistance;
    public GameObject DeadBox;

    public string SoundName;

    private bool bIsPlay;
    private bool bIsNeedActive;

    // Use this for initialization
    void Start()
    {
        animator = this.GetComponent<Animator>();
        DeadBox.SetActive(false);

        if (DeadBox == null)
        {
            Debug.LogError("DeadBox is not exist!");
        }

        if (bIsNeedActive)
        {
            StartCoroutine(View(fViewDistance));
        }
    }

    public void InitObstacleData(int obstacleID)
    {
        JaldeLio.Table.Tab_ObstaclePostionConfig obstaclePostionConfig = JaldeLio.Table.TableManager.GetObstaclePostionConfigByID(obstacleID);
        SetMoveDirection(obstaclePostionConfig.ObsOrientation);

        // ObsActiveRate is read as chances per thousand: with a rate of 250, Random.Range values 0
        // to 249 out of 0 to 999 count as hits, a 25% chance.
        bool isNeedActivate = UnityEngine.Random.Range(0, 1000) < obstaclePostionConfig.ObsActiveRate;
        if (isNeedActivate)
        {
            bIsNeedActive = true;
        }
    }

    public void SetMoveDirection(int DirectionID)
    {
        currentMoveDir = (MoveDirection)DirectionID;

        // LEFT keeps the authored rotation and RIGHT turns the obstacle 180 degrees about y; any
        // other value changes nothing.
        switch (currentMoveDir)
        {
            case MoveDirection.LEFT:
                {
                    break;
                }
            case MoveDirection.RIGHT:
                {
                    transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                }
                break;
        }
    }

    IEnumerator View(float Dis)
    {
        // Polls every 0.01 s until it has triggered once. The test compares only z, so a lateral
        // offset from the player is ignored.
        while (bIsPlay == false)
        {
            if (PlayerCore.Role != null)
            {
                if (Mathf.Abs(PlayerCore.Role.transform.position.z - this.transform.position.z) < fViewDistance)
                {
                    animator.SetTrigger("Active");
                    if (string.IsNullOrEmpty(SoundName) == false)
                        SoundManager.Instance.PlaySound(SoundName, false);
                    DeadBox.SetActive(true);
                    bIsPlay = true;
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
    }
}
