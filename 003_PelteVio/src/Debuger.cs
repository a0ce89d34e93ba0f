using UnityEngine;

/// <summary>
/// The project's logger: passes messages to Unity's Debug log.
/// </summary>
public static class Debuger
{
    public static void Log(object message) { Debug.Log(message); }
    public static void LogWarning(object message) { Debug.LogWarning(message); }
    public static void LogError(object message) { Debug.LogError(message); }
}
