/*
 * Drives the gate screen's windows. Start initialises the game, assigns this class's show and hide
 * methods to the base class's ActiveCon and UnactiveCon callbacks, opens the gate window and
 * starts the background music. Each window is loaded once, cached by name in controllers, and
 * shown or hidden by playing its animation forward or in reverse. Hiding one chains into showing
 * nextControllerName once the reverse animation finishes.
 */
using UnityEngine;

public class GateLogic : LogicBase
{
    private ActiveAnimation currentAnimation;
    public const string GATE_CONTROLLER = "GateController";
    // Use this for initialization
    void Start()
    {
        GameManager.Instance.initGame();
        Init();
        //初始化设置窗口为初始
        ActiveController(GATE_CONTROLLER);
        //播放背景音乐
        SoundManager.Instance.PlaySound("background0", true, false, 1.0f);
    }

    void Init()
    {
        UnactiveCon =  new CallBackFun<string>(UnactiveWindow);
        ActiveCon = new CallBackFun<string>(ActiveWindow);
    }
    /// <summary>
    /// 离开窗口
    /// </summary>
    public void UnactiveWindow(string controllerName)
    {
        // The window is hidden by reversing its open animation. The true passed to
        // EventDelegate.Add registers WindowDisappear as a one-shot, so it runs once when this
        // reverse play ends. controllerName must already be cached, or the dictionary indexer
        // throws.
        currentAnimation = ActiveAnimation.Play(controllers[controllerName].animation, AnimationOrTween.Direction.Reverse);
        EventDelegate.Add(currentAnimation.onFinished, WindowDisappear, true);
    }
    /// <summary>
    /// 激活窗口
    /// </summary>
    public void ActiveWindow(string controllerName)
    {
        GameObject target = null;
        //如果字典里没有这个资源，那么实例化并且加入字典
        if (!controllers.TryGetValue(controllerName, out target))
        {
            // On first use of a name, the window prefab is loaded, cached, parented under
            // rootPanel and reset to the origin at unit scale. Later calls reuse the cached object
            // and only reposition and enable it.
            target = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Window, controllerName);
            controllers.Add(controllerName, target);
            target.transform.parent = rootPanel.transform;
            target.transform.position = Vector3.zero;
            target.transform.localScale = Vector3.one;
            target.SetActive(true);
        }
        else
        {
            controllers[controllerName].transform.position = Vector3.zero;
            controllers[controllerName].SetActive(true);
        }

        ActiveAnimation.Play(controllers[controllerName].animation, AnimationOrTween.Direction.Forward);

        // The replaced window's name is kept so BackPreiousWindow can return to it. Opening the
        // same name twice makes last and current equal.
        lastControllerName = currentControllerName;
        currentControllerName = controllerName;
    }
    public void WindowDisappear()
    {
        // Runs after the reverse animation: it hides the window just reversed, then opens whatever
        // name nextControllerName holds at that moment.
        controllers[currentControllerName].SetActive(false);
        ActiveWindow(nextControllerName);
    }
    //退一步界面
    public void BackPreiousWindow()
    {
        // Does nothing until at least one window has been replaced.
        if (lastControllerName != null)
        {
            ActiveController(lastControllerName);
        }
    }
 }
