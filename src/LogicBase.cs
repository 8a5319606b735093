using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of a scene's window logic: keeps the windows by name under rootPanel and switches them
/// one at a time through the UnactiveCon and ActiveCon callbacks the scene's logic sets.
/// </summary>
public class LogicBase : MonoBehaviour
{
    public delegate void CallBackFun<T>(T arg);

    /// <summary>
    /// Window GameObjects by controller name, filled as each window is first opened.
    /// </summary>
    public Dictionary<string, GameObject> controllers = new Dictionary<string, GameObject>();

    /// <summary>
    /// The UI panel the windows are put under; the UIRoot's "Panel" unless set before Awake.
    /// </summary>
    public GameObject rootPanel;

    public string currentControllerName;
    public string lastControllerName;
    public string nextControllerName;

    public CallBackFun<string> UnactiveCon;
    public CallBackFun<string> ActiveCon;

    protected void Awake()
    {
        if (rootPanel == null)
        {
            rootPanel = GameObject.FindGameObjectWithTag("UIRoot").transform.FindChild("Panel").gameObject;
        }
    }

    /// <summary>
    /// Closes the current window, whose close ends by opening nextControllerName; with no window
    /// open yet, the named one opens at once.
    /// </summary>
    public void ActiveController(string controllerName)
    {
        nextControllerName = controllerName;
        if (currentControllerName != null)
        {
            UnactiveCon(currentControllerName);
        }
        else
        {
            ActiveCon(controllerName);
        }
    }

    /// <summary>
    /// The window of that name, or null if it has not been opened yet.
    /// </summary>
    public GameObject getController(string controllerName)
    {
        GameObject controller = null;
        controllers.TryGetValue(controllerName, out controller);
        return controller;
    }
}
