using System;
using UnityEngine;

#region Logger

/// <summary>
/// An extensible logging utility class similar to UnityEngine.Debug.
/// Logs messages to the Unity Console (editor), and the device console (mobile).
/// </summary>
public static class Logger
{
    public static void Message(object msg, UnityEngine.Object context = null)
    {
#if DEBUG_LOG_MASTER_ON  && (DEBUG_LOG_INFO_ON || DEBUG_LOG_NOTICE_ON)
        UnityEngine.Debug.Log(msg, context);
#endif
    }

    public static void Warning(object msg, UnityEngine.Object context = null)
    {
#if DEBUG_LOG_MASTER_ON && DEBUG_LOG_WARN_ON
        UnityEngine.Debug.LogWarning(msg, context);
#endif
    }

    public static void Error(object msg, UnityEngine.Object context = null)
    {
#if DEBUG_LOG_MASTER_ON && DEBUG_LOG_ERR_ON
        UnityEngine.Debug.LogError(msg, context);
#endif
    }

}
#endregion
