// Stand-in for NGUI: UIToggledObjects, shows the objects of a toggle (a tab's content) while it is on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();

    void Awake()
    {
        EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle, false);
    }

    public void Toggle()
    {
        bool val = UIToggle.current.value;
        if (!enabled) return;
        foreach (GameObject go in activate) go.SetActive(val);
    }
}
