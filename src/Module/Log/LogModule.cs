/*
 * Formats a message with string.Format and writes it to the Unity console through Debug.Log.
 */
using UnityEngine;

namespace Module.Log
{
    /// <summary>
    /// 日志模块
    /// </summary>
    public class LogModule
    {
        public static void DebugLog(string format, params object[] args)
        {
            Debug.Log(string.Format(format, args));
        }
    }
}
