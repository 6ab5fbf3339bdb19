/*
 * Passes messages to Unity's Debug log: Info as a plain log, Error and Fatal as errors, with
 * Fatal's text prefixed.
 */
using UnityEngine;

public static class Logger
{
    public static void Info(object message)
    {
        Debug.Log(message);
    }

    public static void Error(object message)
    {
        Debug.LogError(message);
    }

    public static void Fatal(object message)
    {
        Debug.LogError("FATAL " + message);
    }
}
