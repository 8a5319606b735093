// Stand-in for NGUI: UIWidget, the base of the drawn widgets (keeps colour and size; draws nothing).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}
