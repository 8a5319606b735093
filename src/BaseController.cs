using UnityEngine;

/// <summary>
/// Base of the windows: mainLogic is the scene's T (its window logic), found when the window is
/// created, and InitController runs right after.
/// </summary>
public class BaseController<T> : MonoBehaviour where T : MonoBehaviour
{
    protected T mainLogic;

    /// <summary>
    /// Set by the window logic: true while the window is open, false while it closes.
    /// </summary>
    public bool IsEnableControl = false;

    protected void Awake()
    {
        mainLogic = FindObjectOfType(typeof(T)) as T;
        InitController();
    }

    public virtual void InitController()
    {

    }
}
