/*
 * Shows one popup at a time from table data. ShowMessageTipsByID looks up a popup config, fetches
 * the title and body words, formats the body and stores the caller's handlers in static fields. It
 * then calls Show, which picks a prefab by config type. Each show method first removes the
 * previous popup, then loads the prefab named after a MessageType value under the object tagged
 * UIRoot and wires its TipsController to the static button handlers. All state is static, so a
 * newer popup replaces an older one's callbacks.
 */
using UnityEngine;

public class TipsManager  {

    public enum MessageType
    {
        NONE = 0,
        ComfirmTips,
        SelectTips,
        CancelTips,
        WaitingTips,
    }
    /// <summary>
    /// The popup currently on screen, or null when none is shown.
    /// </summary>
    public static GameObject topTip;
    public delegate void OnClickCallBack();
    /// <summary>
    /// The current controller's own after-click step, captured per popup and null for waiting
    /// popups.
    /// </summary>
    static OnClickCallBack AfterClick = null;
    static OnClickCallBack OnYesClick = null;
    static OnClickCallBack OnNoClick = null;

    public static void ShowMessageTipsByID(int id, OnClickCallBack onYesClickEvent, OnClickCallBack onNoClickEvent = null, params object[] arg)
    {
        var content = JaldeLio.Table.TableManager.GetPopupConfigByID(id);
        if (content == null)
        {
            Debug.LogError("Msg is NULL ID:" + id);
            return;
        }

        // An id of -1 means no text, and the empty string is kept.
        string title = string.Empty;
        if(content.TitleId != -1)
        {
            title = Game.BaseModule.LanguageManager.GetWords(content.TitleId);
        }

        string disString = string.Empty;
        if(content.DisId != -1)
        {
            disString = Game.BaseModule.LanguageManager.GetWords(content.DisId);
        }

        // Placeholders such as {0} are filled from arg, and string.Format throws if the text asks
        // for more arguments than were passed.
        disString = string.Format(disString, arg);

        OnYesClick = onYesClickEvent;
        OnNoClick = onNoClickEvent;

        Show(content.Type, title, disString, id);
    }

    /// <summary>
    /// This overload does not check for -1 ids, and it clears any handlers left from an earlier
    /// popup.
    /// </summary>
    public static void ShowMessageTipsByID(int id, params object[] arg)
    {
        var content = JaldeLio.Table.TableManager.GetPopupConfigByID(id);
        if (content == null)
        {
            Debug.LogError("Msg is NULL ID:" + id);
            return;
        }
        var title = Game.BaseModule.LanguageManager.GetWords(content.TitleId);
        var disString = Game.BaseModule.LanguageManager.GetWords(content.DisId);
        disString = string.Format(disString, arg);
        OnYesClick = null;
        OnNoClick = null;
        Show(content.Type, title, disString, id);
    }

    static void Show(int type, string title, string content, int id)
    {
        // The table text marks line breaks with <n>.
        if (content.Contains("<n>"))
        {
            content = content.Replace("<n>", "\n");
        }

        // Types 0 to 3 follow the MessageType order after NONE.
        switch (type)
        {
            case 0:
                showComfirmMessage(title, content, id);
                break;
            case 1:
                showSelectMessage(title, content, id);
                break;
            case 2:
                showCancelMessage(title, content, id);
                break;
            case 3:
                ShowWaitingMessage(content, id);
                break;
        }
        // removeMessage inside each show method has already re-enabled control for the replaced
        // popup, so enable and disable stay paired.
        GameManager.Instance.DisableControl();
    }

    static void showComfirmMessage(string title, string content, int id)
    {
        // Removing first destroys the old instance before topTip is overwritten, so it is not left
        // orphaned.
        removeMessage();
        var type = MessageType.ComfirmTips;
        topTip = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Popup, type.ToString());
        topTip.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        topTip.transform.localPosition = new Vector3(0, 0, -300);
        topTip.transform.localScale = Vector3.one;
        var tipController = topTip.GetComponent<TipsController>();
        // A confirm popup wires only the yes button.
        tipController.InitText(id, title, content, OnButtonYesClick, null);
        AfterClick = tipController.OnAfterClick;
    }

    static void showSelectMessage(string title, string content, int id)
    {
        removeMessage();

        var type = MessageType.SelectTips;
        topTip = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Popup, type.ToString());
        topTip.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        topTip.transform.localPosition = new Vector3(0, 0, -300);
        topTip.transform.localScale = Vector3.one;
        var tipController = topTip.GetComponent<TipsController>();
        // A select popup wires both buttons.
        tipController.InitText(id, title, content, OnButtonYesClick, OnButtonNoClick);
        AfterClick = tipController.OnAfterClick;
    }

    static void showCancelMessage(string title, string content, int id)
    {
        removeMessage();

        var type = MessageType.CancelTips;
        topTip = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Popup, type.ToString());
        topTip.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        topTip.transform.localPosition = new Vector3(0, 0, -300);
        topTip.transform.localScale = Vector3.one;
        var tipController = topTip.GetComponent<TipsController>();
        // A cancel popup wires only the no button.
        tipController.InitText(id, title, content, null, OnButtonNoClick);
        AfterClick = tipController.OnAfterClick;
    }

    static void ShowWaitingMessage(string content, int id)
    {
        removeMessage();

        var type = MessageType.WaitingTips;
        topTip = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Popup, type.ToString());
        topTip.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        topTip.transform.localPosition = new Vector3(0, 0, -300);
        topTip.transform.localScale = Vector3.one;
        var tipController = topTip.GetComponent<TipsController>();
        // A waiting popup has no title and no buttons, and its controller calls
        // ShowTimeoutFunction when its timeout fires.
        tipController.InitText(id, string.Empty, content, null, null, true);
        tipController.TimeoutFunction = ShowTimeoutFunction;
        // Clearing this keeps a button handler from running a replaced popup's after-click step.
        AfterClick = null;
    }

    /// <summary>
    /// The caller's handler runs before the controller's own after-click step. A handler that opens
    /// another popup has already removed this one, so the new popup's step is not run.
    /// </summary>
    static void OnButtonYesClick(GameObject go)
    {
        OnClickCallBack afterClick = AfterClick;
        if (OnYesClick != null)
            OnYesClick();
        // Delegate equality compares target and method, so a new popup's controller never matches
        // the snapshot.
        if (AfterClick != null && AfterClick == afterClick)
            AfterClick();
    }

    /// <summary>
    /// Mirrors the yes path, with the same snapshot guard against a handler that replaced the
    /// popup.
    /// </summary>
    static void OnButtonNoClick(GameObject go)
    {
        OnClickCallBack afterClick = AfterClick;
        if (OnNoClick != null)
            OnNoClick();
        if (AfterClick != null && AfterClick == afterClick)
        {
            AfterClick();
        }
    }

    public static void removeMessage()
    {
        // The null check makes repeated calls harmless: control is re-enabled only once per popup.
        if (topTip != null)
        {
            GameManager.Instance.EnableControl();
            GameObject.Destroy(topTip);
            topTip = null;
        }
    }

    static void ShowTimeoutFunction()
    {
        // Uses the handler-free overload, so the timeout popup replaces the waiting one and clears
        // stored callbacks.
        ShowMessageTipsByID(9);
    }

    public static void removeTimeoutFunction()
    {
        // Does nothing when no popup is shown or the popup lacks a TipsController.
        if (topTip != null)
        {
            var tips = topTip.GetComponent<TipsController>();
            if (tips != null)
            {
                tips.RemoveTimeoutCheck();
            }
        }
    }
}
