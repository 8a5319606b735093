using JaldeLio.Table;
using UnityEngine;

public class ObstacleControl : MonoBehaviour
{
    public Vector3 vPosAdjustment;

    void Start()
    {
        InitObstacle();
    }

    protected virtual void InitObstacle()
    {
        // This assigns a world position rather than an offset, so the placed position is replaced.
        this.transform.position = vPosAdjustment;
    }
}
