/*
 * Drives the game's UI windows and forwards scene and player commands. Init points the base
 * class's UnactiveCon and ActiveCon hooks at UnactiveWindow and ActiveWindow. Closing a window
 * plays its animation in reverse. When that animation finishes, WindowDisappear hides the window
 * and opens nextControllerName. ActiveWindow loads a window the first time it is asked for and
 * keeps it in controllers. It records one step of history in lastControllerName and
 * currentControllerName, and the Escape key and BackPreiousWindow both use that history.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MainLogic : LogicBase {
    public const string MAIN_CONTROLLER = "MainController";
    public const string SIGN_CONTROLLER = "SignController";
    public const string CHAR_CONTROLLER = "CharController";
    public const string STORE_CONTROLLER = "StoreController";
    public const string SETTING_CONTROLLER = "SettingController";
    public const string RUNNING_CONTROLLER = "RunningController";
    public const string PAUSE_CONTROLLER = "PauseController";
    public const string RESULT_CONTROLLER = "ResultController";
    public const string GIFT_CONTROLLER = "GiftController";

    /// <summary>
    /// Handle of the reverse animation started by UnactiveWindow; WindowDisappear is attached to
    /// its onFinished.
    /// </summary>
    ActiveAnimation currentAnimation;

    public GameObject MainScene;

    /// <summary>
    /// Set by RegisterAction; AfterWindowOperate runs it once and then clears it.
    /// </summary>
    System.Action afterOpeartorFun;

    /// <summary>
    /// Init runs first so the window hooks exist before any ActiveController call. In direct-run
    /// mode the main menu is skipped: the camera starts now and the running window opens 0.5 s
    /// later via Invoke by method name, so renaming DelayActiveRunning breaks it.
    /// </summary>
    void Start() {
        Init();

        StartPlayerLogic();

        if (!PlayerMyself.GetMe().IsDirectRunning) {
            ActiveController(MAIN_CONTROLLER);
        }
        else {
            StartSceneCamera();
            Invoke("DelayActiveRunning", 0.5f);
        }
    }

    void Init() {
        UnactiveCon = UnactiveWindow;
        ActiveCon = ActiveWindow;
    }

    /// <summary>
    /// Escape does nothing while bIsCanEscape is false or on windows not listed, such as the result
    /// window. With no previous window recorded, only the main window reacts, by asking to quit.
    /// </summary>
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (!GameManager.Instance.bIsCanEscape) return;

            if (lastControllerName != null) {
                switch (currentControllerName) {
                    case SIGN_CONTROLLER:
                    case CHAR_CONTROLLER:
                    case STORE_CONTROLLER:
                    case SETTING_CONTROLLER:
                    case GIFT_CONTROLLER:
                        BackPreiousWindow();
                        break;

                    case PAUSE_CONTROLLER:
                        // Resuming switches back to the running window first, then continues the
                        // game.
                        OpenRunningWindow();
                        GameManager.Instance.ContinueGame();
                            break;

                    case RUNNING_CONTROLLER:
                        OpenPauseWindow();
                        GameManager.Instance.PauseGame();
                        break;

                    case MAIN_CONTROLLER:
                        TipsManager.ShowMessageTipsByID(10, OnQuitGameComfirm);
                        break;
                }
            }
            else if (currentControllerName == MAIN_CONTROLLER) {
                TipsManager.ShowMessageTipsByID(10, OnQuitGameComfirm);
            }
        }

    }

    #region 游戏逻辑
    /// <summary>
    /// These scene wrappers fetch SceneCore from MainScene on every call, so MainScene must be
    /// assigned and carry a SceneCore.
    /// </summary>
    public void StartSceneLogic()
    {
        MainScene.GetComponent<SceneCore>().SceneCoreBegin();
    }

    public void StartSceneCamera()
    {
        MainScene.GetComponent<SceneCore>().SceneCoreCameraBegin();
    }

    public void StartPlayerLogic()
    {
        PlayerCore.Instance.PlayerCoreBegin();
    }

    public void StartPlayerRun()
    {
        PlayerCore.Instance.StartRun();
    }

    public void OperateUndeadGround(bool isShow)
    {
        MainScene.GetComponent<SceneCore>().DisplayUndeadGround(isShow);
    }

    public void DisableSkyCoin()
    {
        MainScene.GetComponent<SceneCore>().DisableSkyCoin();
    }
    #region 
    public void FadeOutUndeadGround()
    {
        MainScene.GetComponent<SceneCore>().UndeadGroundWillDisappear();
    }

    public void ClearObstacle(float clearDis)
    {
        MainScene.GetComponent<SceneCore>().ClearObstaclesAroundPlayer(clearDis);
    }

    public void DeColoringScene(bool isTrue)
    {
        MainScene.GetComponent<SceneCore>().Decoloring(isTrue);
    }

    /// <summary>
    /// Called through Invoke from Start.
    /// </summary>
    private void DelayActiveRunning()
    {
        ActiveController(RUNNING_CONTROLLER);
    }

    #endregion

    #endregion

    #region 页面逻辑
    /// <summary>
    /// The controller must already be in controllers, and its component of type name controllerName
    /// must be a BaseController&lt;MainLogic&gt;. Input is disabled before the animation ends.
    /// WindowDisappear is added as one-shot, so it fires once per close.
    /// </summary>
    public void UnactiveWindow(string controllerName) {
        currentAnimation = ActiveAnimation.Play(controllers[controllerName].animation, AnimationOrTween.Direction.Reverse);
        BaseController<MainLogic> baseController = controllers[controllerName].GetComponent(controllerName) as BaseController<MainLogic>;
        baseController.IsEnableControl = false;

        EventDelegate.Add(currentAnimation.onFinished, WindowDisappear, true);
    }

    /// <summary>
    /// First request: loads the window prefab and places it under rootPanel at local origin, unit
    /// scale. Later requests only move the window to world origin and reactivate it. History is one
    /// step deep: with current MAIN, opening STORE gives last=MAIN, current=STORE, and going back
    /// then gives last=STORE, current=MAIN.
    /// </summary>
    public void ActiveWindow(string controllerName) {
        GameObject controller = null;

        if (!controllers.TryGetValue(controllerName, out controller)) {
            controller = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Window, controllerName);
            controllers.Add(controllerName, controller);

            controller.transform.parent = rootPanel.transform;
            controller.transform.localPosition = Vector3.zero;
            controller.transform.localScale = Vector3.one;

            controller.SetActive(true);
        }
        else {
            controllers[controllerName].transform.position = Vector3.zero;
            controllers[controllerName].SetActive(true);
        }

        ActiveAnimation.Play(controllers[controllerName].animation, AnimationOrTween.Direction.Forward);

        BaseController<MainLogic> baseController = controllers[controllerName].GetComponent(controllerName) as BaseController<MainLogic>;
        baseController.IsEnableControl = true;

        lastControllerName = currentControllerName;
        currentControllerName = controllerName;
    }

    /// <summary>
    /// Runs when the close animation ends. currentControllerName still names the closing window,
    /// because ActiveWindow has not yet moved it; nextControllerName must already hold the window
    /// to show.
    /// </summary>
    public void WindowDisappear() {
        controllers[currentControllerName].SetActive(false);
        ActiveWindow(nextControllerName);
    }

    /// <summary>
    /// Reopens the previous window through the normal switch, which records the window being left
    /// as the new previous one.
    /// </summary>
    public void BackPreiousWindow() {
        if (lastControllerName != null) {
            ActiveController(lastControllerName);
        }
    }

    /// <summary>
    /// Does nothing for a name not in controllers; after removal the next ActiveWindow reloads the
    /// prefab.
    /// </summary>
    public void DestoryWindow(string controllerName) {
        GameObject temp;
        if (controllers.TryGetValue(controllerName, out temp)) {
            controllers.Remove(controllerName);
            GameObject.Destroy(temp);
        }
    }

    public void RegisterAction(System.Action afterOpeator) {
        afterOpeartorFun = afterOpeator;
    }

    public void OnQuitGameComfirm() {
        Application.Quit();
    }

    public void OpenMainWindow() {
        ActiveController(MAIN_CONTROLLER);
    }

    public void OpenSignWindow() {
        ActiveController(SIGN_CONTROLLER);
    }

    public void OpenCharWindow() {
        ActiveController(CHAR_CONTROLLER);
    }

    /// <summary>
    /// These three store openers pick a tab by writing the static StoreController.currentState
    /// after the switch call.
    /// </summary>
    public void OpenStoreWindow() {
        ActiveController(STORE_CONTROLLER);
        StoreController.currentState = StoreController.TabState.UPDATE_TAB;
    }

    public void OpenPaymentWindow() {
        ActiveController(STORE_CONTROLLER);
        StoreController.currentState = StoreController.TabState.COIN_TAB;
    }

    public void OpenGambleWindow() {
        ActiveController(STORE_CONTROLLER);
        StoreController.currentState = StoreController.TabState.LOTTERY_TAB;
    }

    public void OpenSettingWindow() {
        ActiveController(SETTING_CONTROLLER);
    }

    public void OpenRunningWindow() {
        ActiveController(RUNNING_CONTROLLER);
    }

    public void OpenPauseWindow() {
        ActiveController(PAUSE_CONTROLLER);
    }

    public void OpenResultWindow() {
        ActiveController(RESULT_CONTROLLER);
    }

    public void AfterWindowOperate() {
        if (afterOpeartorFun != null) {
            afterOpeartorFun();
            afterOpeartorFun = null;
        }
    }

    /// <summary>
    /// The gift id is written before the switch, so GiftController.currentGiftID holds it when the
    /// window activates.
    /// </summary>
    public void OpenGiftWindow(int giftID) {
        GiftController.currentGiftID = giftID;
        ActiveController(GIFT_CONTROLLER);
    }

    /// <summary>
    /// The revive popup is loaded fresh on each call and sits outside controllers and the window
    /// history. Its text and payment flag are set before InitCost, and the game is paused.
    /// </summary>
    public void OpenRevive(string text, bool catched)
    {
        Debug.Log("Revive");
        GameObject gmo = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Popup, "ReviveMessage");
        gmo.GetComponent<CommonMessage>().TextLabel.text = text;
        gmo.GetComponent<CommonMessage>().bIsPayForCatched = catched;
        gmo.GetComponent<CommonMessage>().InitCost();
        gmo.transform.parent = rootPanel.transform;
        gmo.transform.localPosition = Vector3.zero;
        gmo.transform.localScale = Vector3.one;

        gmo.SetActive(true);

        GameManager.Instance.PauseGame();
    }

    #endregion
}
