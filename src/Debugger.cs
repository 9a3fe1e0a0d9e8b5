/*
 * Routes messages to Unity's Debug log at three levels. The text goes through string.Format only
 * when arguments are passed, so Log("a {b}") prints exactly as given.
 */
using UnityEngine;

public static class Debugger
{
    public static void Log(string format, params object[] args)
    {
        Debug.Log(Format(format, args));
    }

    public static void LogWarning(string format, params object[] args)
    {
        Debug.LogWarning(Format(format, args));
    }

    public static void LogError(string format, params object[] args)
    {
        Debug.LogError(Format(format, args));
    }

    //没有参数时原样输出, 内容里可能有花括号
    static string Format(string format, object[] args)
    {
        return args == null || args.Length == 0 ? format : string.Format(format, args);
    }
}
