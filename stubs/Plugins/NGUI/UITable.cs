// Stand-in for NGUI: UITable, lays its active children out in columns sized by their widgets
// (real positions; draws nothing).
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    /// <summary>Children per row; 0 puts all on one row.</summary>
    public int columns = 0;
    public Vector2 padding = Vector2.zero;
    public bool repositionNow = false;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        float width = 0f;
        float height = 0f;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            children.Add(child);
            UIWidget widget = child.GetComponent<UIWidget>();
            if (widget != null)
            {
                width = Mathf.Max(width, widget.width);
                height = Mathf.Max(height, widget.height);
            }
        }
        for (int i = 0; i < children.Count; ++i)
        {
            int x = columns > 0 ? i % columns : i;
            int y = columns > 0 ? i / columns : 0;
            children[i].localPosition = new Vector3(x * (width + 2f * padding.x), -y * (height + 2f * padding.y), children[i].localPosition.z);
        }
    }
}
