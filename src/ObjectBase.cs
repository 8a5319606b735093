using UnityEngine;

/// <summary>
/// 客户端物体基类
/// </summary>
public class ObjectBase : MonoBehaviour
{
	/// <summary>
	/// 物体ID
	/// </summary>
    private int n_ObjID = 0;
	/// <summary>
	/// 物体ID属性
	/// </summary>
    public int ObjID
    {
        get
        {
            return n_ObjID;
        }
        // Only subclasses can assign the ID, and it stays 0 until one does.
        protected set
        {
            n_ObjID = value;
        }
    }

	/// <summary>
	/// 在脚本启动时执行
	/// </summary>
	void Start ()
    {
	
	}

	/// <summary>
	/// 每一帧画面渲染时执行
	/// </summary>
	void Update ()
    {
	
	}
}
