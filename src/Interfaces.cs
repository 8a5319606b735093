using UnityEngine;

/// <summary>
/// An obstacle SceneCore places; it gets its position row through the InitObstacleData message.
/// </summary>
public interface IObstacle
{
    void InitObstacleData(int obstacleID);
}

/// <summary>
/// A prop SceneCore places; it gets its position row through the InitPropData message.
/// </summary>
public interface IProp
{
    void InitPropData(int propID);
}

/// <summary>
/// Something the runner knocks away; PlayerControl sends DisappearWay with the hit direction.
/// </summary>
public interface IDisappear
{
    void DisappearWay(Vector3 direction);
}
