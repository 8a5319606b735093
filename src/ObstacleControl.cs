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
        // An offset from the position the obstacle was placed at.
        this.transform.position += vPosAdjustment;
    }
}
