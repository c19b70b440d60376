/*
 * Static wrapper that shadows UnityEngine.Debug for the project: each logging call stores its text
 * in logMessage, while Log, LogWarning and DrawLine are suppressed when isOutputLog is false. Call
 * SetUp early so the flags follow the real build type.
 */
using UnityEngine;

public static class Debug {
    public static bool isDebugBuild = true;
    /// <summary>
    /// Evaluated once at type initialisation, so output stays on until SetUp copies the actual
    /// build flag.
    /// </summary>
    public static bool isOutputLog  = isDebugBuild;

    public static string logMessage = string.Empty;

    public static void SetUp() {
        isDebugBuild = UnityEngine.Debug.isDebugBuild;
        isOutputLog  = isDebugBuild;
    }

    public static void Break() {
        UnityEngine.Debug.Break();
    }

    public static void Log(object message, Object context = null) {
        // ToString runs before the flag check, so a null message throws even when output is off.
        logMessage = message.ToString();
        if (isOutputLog) {
            UnityEngine.Debug.Log(message, context);
        }
    }

    public static void LogWarning(object message, Object context = null) {
        logMessage = message.ToString();
        if (isOutputLog) {
            UnityEngine.Debug.LogWarning(message, context);
        }
    }

    /// <summary>
    /// Errors and exceptions ignore isOutputLog and always reach the Unity console.
    /// </summary>
    public static void LogError(object message, Object context = null) {
        logMessage = message.ToString();
        UnityEngine.Debug.LogError(message, context);
    }

    public static void LogException(System.Exception exception, Object context = null) {
        logMessage = exception.ToString();
        UnityEngine.Debug.LogException(exception, context);
    }

    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0.0f, bool depthTest = true) {
        if (isOutputLog) {
            UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);
        }
    }

    /// <summary>
    /// Logs whatever isOutputLog says.
    /// </summary>
    public static void ForceLog(object message) {
        logMessage = message.ToString();
        UnityEngine.Debug.Log(message);
    }

    /// <summary>
    /// Records the message and always throws System.Exception.
    /// </summary>
    public static void BreakOrThrow(string message) {
        logMessage = message.ToString();
        throw new System.Exception(message);
    }
}
