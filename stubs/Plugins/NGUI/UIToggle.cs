// Stand-in for NGUI: UIToggle, a check box or tab button; in a group only one toggle is on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    /// <summary>The enabled toggles, searched for the other members of a group.</summary>
    static List<UIToggle> list = new List<UIToggle>();

    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    /// <summary>Toggles with the same non-zero group are exclusive.</summary>
    public int group = 0;
    /// <summary>Lets the last toggle of a group be turned off.</summary>
    public bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;
    bool mAssigned;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            mAssigned = true;
            if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    /// <summary>
    /// A toggle nobody has set yet reports its state once, so what it switches (UIToggledObjects)
    /// starts in step with it.
    /// </summary>
    void Start()
    {
        if (!mAssigned) Notify();
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }

    void Set(bool state)
    {
        if (state && group != 0)
        {
            foreach (UIToggle other in list.ToArray())
            {
                if (other != this && other != null && other.group == group) other.Set(false);
            }
        }
        if (mIsActive != state)
        {
            mIsActive = state;
            Notify();
        }
    }

    void Notify()
    {
        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }
}
