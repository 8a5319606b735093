/*
 * Drives one tip dialog. InitText fills the title and text, hooks the yes and no buttons, and can
 * start a spinning progress image with a 20 second timeout that calls TimeoutFunction once.
 * OnAfterClick destroys the dialog and gives control back to GameManager.
 */
using UnityEngine;
using System;


/// <summary>
/// tips and message controller
/// </summary>
public class TipsController : BaseController<TipsController>
{
    //time out save time
    const float CTimeOut = 20.0f;

    public UILabel title;
    public UILabel context;
    public GameObject buttonYes;
    public GameObject buttonNo;
    public GameObject m_Progress;

    private int m_type;

    public Action TimeoutFunction = null;

    private bool bNeedProgress = false;
    /// <summary>
    /// Holds the real time at which the timeout started, or -1 once the timeout has fired or been
    /// removed.
    /// </summary>
    private float TotalTimeOut = CTimeOut;

    public override void InitController()
    {
        base.InitController();
    }

    public void InitText(int type, string a_title, string a_context, UIEventListener.VoidDelegate YesButton, UIEventListener.VoidDelegate NoButton, bool a_needProgress = false)
    {
        m_type = type;

        if (title != null)
        {
            title.text = a_title;
        }

        if (context != null)
        {
            context.text = a_context;
        }

        // A null delegate leaves the button's existing handler in place.
        if (YesButton != null)
        {
            UIEventListener.Get(buttonYes).onClick = YesButton;
        }

        if (NoButton != null)
        {
            UIEventListener.Get(buttonNo).onClick = NoButton;
        }

        bNeedProgress = false;
        if (a_needProgress && m_Progress != null)
        {
            bNeedProgress = true;
            // The timeout clock uses real time, which Time.timeScale does not affect.
            TotalTimeOut = Time.realtimeSinceStartup;
        }
    }

    public void OnAfterClick()
    {
        Destroy(this.gameObject);

        GameManager.Instance.EnableControl();
    }

    public void RemoveTimeoutCheck()
    {
        TotalTimeOut = -1;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (bNeedProgress && m_Progress != null)
        {
            // Turns the image 10 degrees clockwise per frame, so its speed follows the frame rate.
            m_Progress.transform.Rotate(-1 * Vector3.forward * 10);

            if (TotalTimeOut != -1)
            {
                // Fires once, 20 real seconds after InitText; the image keeps spinning afterwards.
                if (Time.realtimeSinceStartup - TotalTimeOut >= CTimeOut)
                {
                    //judge forced performed function
                    if (TimeoutFunction != null)
                    {
                        TimeoutFunction();
                    }
                    TotalTimeOut = -1;
                }
            }
        }
    }
}
