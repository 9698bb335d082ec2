using UnityEngine;
/// <summary>
/// Đơn vị cơ bản, wrapper lại mọi chức năng của engine, thuận tiện hơn cho việc thay đổi engine khi cần thiết.
/// </summary>
public static class Comon
{

    /// <summary>
    /// Wrapper Debug.Log
    /// </summary>
    /// <param name="log">log message</param>
    public static void Log(object log)
    {
        // Each call records a stack trace in the console, which costs time in hot loops.
        Debug.Log(log);
    }

    /// <summary>
    /// Wrapper Debug.LogWarning
    /// </summary>
    /// <param name="log">warning message</param>
    public static void LogWarning(object log)
    {
        Debug.LogWarning(log);
    }

    /// <summary>
    /// Wrapper Debug.LogError
    /// </summary>
    /// <param name="log">error message</param>
    public static void LogError(object log)
    {
        // LogError only logs; execution continues after it.
        Debug.LogError(log);
    }
}
