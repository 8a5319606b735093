// Stand-in for NGUI: UISlider / progress bar (keeps a 0..1 value, in steps when numberOfSteps > 1; draws nothing).
using UnityEngine;

public class UISlider : UIWidget
{
    public int numberOfSteps = 0;
    [SerializeField] float mValue = 1f;

    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set { mValue = Mathf.Clamp01(value); }
    }

    /// <summary>The older name of value.</summary>
    public float sliderValue
    {
        get { return value; }
        set { this.value = value; }
    }
}
