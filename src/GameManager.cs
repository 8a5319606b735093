using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Values are the graphics memory size (MB) each quality tier starts at.
/// </summary>
public enum GraphicMemSize
{
    LEVEL_0 = 0,
    LEVEL_1 = 30,
    LEVEL_2 = 60,
    LEVEL_3 = 120,
}

/// <summary>
/// Names looked for in SystemInfo.graphicsDeviceVendor.
/// </summary>
public enum GraphicVendor
{
    Qualcomm,
}

/// <summary>
/// Game-wide state kept across scenes: startup, pause, scene loading, the quality tier, whether
/// Escape may act, and the time server's clock.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager m_instance;

    /// <summary>
    /// Finds the manager, or creates it on a new object that survives scene loads.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(GameManager)) as GameManager;

                if (m_instance == null)
                {
                    GameObject obj = new GameObject("GameManager");
                    DontDestroyOnLoad(obj);
                    m_instance = obj.AddComponent<GameManager>();
                }
            }
            return m_instance;
        }
    }

    /// <summary>
    /// False while a popup is up, so Escape does not act on the window behind it.
    /// </summary>
    public bool bIsCanEscape = true;

    public GraphicMemSize GraphMemSize = GraphicMemSize.LEVEL_0;

    /// <summary>
    /// The scene load LoadLevel started; the loading window shows its progress.
    /// </summary>
    public AsyncOperation async;

    /// <summary>
    /// The time server's clock as last received by GetNowTime (UTC).
    /// </summary>
    public DateTime serverTime = DateTime.MinValue;

    private string timeServerUrl;

    /// <summary>
    /// Loads every table before anything reads one, then the player's data, which the tables
    /// fill. The getters load a table on first use too, so a table still to come in a running
    /// InitTable would be added twice.
    /// </summary>
    public void initGame()
    {
        JaldeLio.Table.TableManager tableManager = new JaldeLio.Table.TableManager();
        IEnumerator tables = tableManager.InitTable();
        while (tables.MoveNext()) { }
        PlayerMyself.GetMe();
    }

    public void DisableControl()
    {
        bIsCanEscape = false;
    }

    public void EnableControl()
    {
        bIsCanEscape = true;
    }

    public void PauseGame()
    {
        Time.timeScale = 0.0f;
    }

    public void ContinueGame()
    {
        Time.timeScale = 1.0f;
    }

    public void LoadLevel(string levelName)
    {
        async = Application.LoadLevelAsync(levelName);
    }

    /// <summary>
    /// True while the tutorial runs.
    /// </summary>
    public bool isGuideMode()
    {
        return GuideManager.IsGuiding;
    }

    /// <summary>
    /// Asks the time server (its address is the Settings/TimeServer resource) for its clock, which
    /// it gives in the Date header. onTime gets it; onFail is called when there is no answer.
    /// </summary>
    public void GetNowTime(Action<DateTime> onTime, Action onFail)
    {
        StartCoroutine(RequestNowTime(onTime, onFail));
    }

    IEnumerator RequestNowTime(Action<DateTime> onTime, Action onFail)
    {
        if (timeServerUrl == null)
        {
            TextAsset setting = Resources.Load("Settings/TimeServer") as TextAsset;
            timeServerUrl = setting.text.Trim();
        }

        WWW www = new WWW(timeServerUrl);
        yield return www;

        string date = null;
        if (string.IsNullOrEmpty(www.error) && www.responseHeaders != null)
        {
            // Header names are compared without case, as servers and clients differ in it.
            foreach (KeyValuePair<string, string> header in www.responseHeaders)
            {
                if (string.Equals(header.Key, "Date", StringComparison.OrdinalIgnoreCase))
                {
                    date = header.Value;
                }
            }
        }

        DateTime nowTime;
        if (date != null && DateTime.TryParse(date, CultureInfo.InvariantCulture,
            DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out nowTime))
        {
            serverTime = nowTime;
            if (onTime != null)
            {
                onTime(nowTime);
            }
        }
        else
        {
            Debug.Log("Time server not reached: " + www.error);
            if (onFail != null)
            {
                onFail();
            }
        }
    }
}
