// The host's typed input: each command becomes what NGUI and the touch screen would send.
using System;
using System.Globalization;
using UnityEngine;

public static class Commands
{
    /// <summary>Runs one command line; true when the screen should be printed after it.</summary>
    public static bool Execute(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "show":
                return true;
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "key":
                if (words[1] != "escape") break;
                Engine.PressKey(KeyCode.Escape);
                Settle();
                return true;
            case "click":
                // A disabled button's collider is off, so NGUI's touch finds nothing to click.
                GameObject clicked = UIObject(words[1]);
                UIButton button = clicked.GetComponent<UIButton>();
                if ((button == null || button.isEnabled) && (clicked.collider == null || clicked.collider.enabled))
                {
                    clicked.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
                Settle();
                return true;
            case "drag":
                Drag(UIObject(words[1]), float.Parse(words[2], CultureInfo.InvariantCulture));
                return true;
            case "swipe":
                Swipe(words[1]);
                return true;
            case "tap":
                Tap(words[1]);
                return true;
        }
        Console.WriteLine("commands: click PATH | swipe left|right|up|down | tap NAME | drag PATH DX | key escape | wait SECONDS | show | quit");
        return false;
    }

    /// <summary>Lets the frames after an input run, as a player's next look at the screen would.</summary>
    static void Settle()
    {
        Engine.Run(0.5f);
    }

    /// <summary>The object at PATH under the UIRoot; a path may also start at any object below it.</summary>
    static GameObject UIObject(string path)
    {
        Transform root = GameObject.FindGameObjectWithTag("UIRoot").transform;
        Transform found = root.Find(path) ?? Search(root, path);
        if (found == null) throw new ArgumentException("no object " + path + " under the UIRoot");
        return found.gameObject;
    }

    static Transform Search(Transform node, string path)
    {
        foreach (Transform child in node)
        {
            if (!child.gameObject.activeInHierarchy) continue;
            Transform found = child.Find(path) ?? Search(child, path);
            if (found != null) return found;
        }
        return null;
    }

    static GameObject TouchArea()
    {
        TouchCommand touch = UnityEngine.Object.FindObjectOfType(typeof(TouchCommand)) as TouchCommand;
        if (touch == null || !touch.gameObject.activeInHierarchy) throw new InvalidOperationException("no touch area on the screen");
        return touch.gameObject;
    }

    static void Swipe(string direction)
    {
        GameObject area = TouchArea();
        Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Vector2 move = direction == "left" ? new Vector2(-100, 0) : direction == "right" ? new Vector2(100, 0)
            : direction == "up" ? new Vector2(0, 100) : new Vector2(0, -100);
        UICamera.lastTouchPosition = start;
        area.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        UICamera.lastTouchPosition = start + move;
        area.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
        area.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Engine.Run(0.25f);
    }

    static void Tap(string name)
    {
        // Of the objects of that name, the nearest one in front of the camera; a player taps the
        // middle of what it shows, its collider's box where it has one.
        Vector3 point = Vector3.zero;
        bool found = false;
        foreach (Transform candidate in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
        {
            if (candidate.name != name || !candidate.gameObject.activeInHierarchy) continue;
            Vector3 at = Camera.main.WorldToScreenPoint(candidate.collider != null ? candidate.collider.bounds.center : candidate.position);
            if (at.z > 0 && (!found || at.z < point.z)) { point = at; found = true; }
        }
        if (!found) throw new ArgumentException("no scene object " + name + " in sight");
        Engine.SetMousePosition(point);
        UICamera.lastTouchPosition = new Vector2(point.x, point.y);
        TouchArea().SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Engine.Run(0.25f);
    }

    static void Drag(GameObject target, float dx)
    {
        Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        UICamera.lastTouchPosition = start;
        target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        target.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
        Engine.Step();
        UICamera.lastTouchPosition = start + new Vector2(dx, 0);
        target.SendMessage("OnDrag", new Vector2(dx, 0), SendMessageOptions.DontRequireReceiver);
        Engine.Step();
        target.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
        target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Engine.Step();
    }
}
