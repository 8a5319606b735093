/*
 * Passes this GameObject's enable and disable to contentCallback subscribers, with true on enable
 * and false on disable. Get looks up the component on a GameObject.
 */
using UnityEngine;

public class ActiveContent : MonoBehaviour {

    public delegate void ContentCallBack(GameObject sender, bool isActive);
    public event ContentCallBack contentCallback;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        if (contentCallback != null)
        {
            contentCallback(this.gameObject, true);
        }
    }

    void OnDisable()
    {
        if (contentCallback != null)
        {
            contentCallback(this.gameObject, false);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Logs an error and returns null when go has no ActiveContent, so callers must check the
    /// result before subscribing.
    /// </summary>
    public static ActiveContent Get(GameObject go)
    {
        ActiveContent activeContent = go.GetComponent<ActiveContent>();

        if (activeContent == null)
        {
            Debug.LogError("This methods need to a GameObject!");
        }
        return activeContent;
    }

}
