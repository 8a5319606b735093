// Stand-in for NGUI: UISprite (keeps sprite name, type and fill; draws nothing).
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Filled,
    }

    public string spriteName;
    public Type type = Type.Simple;
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
