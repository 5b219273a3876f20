/*
 * The game's log: hands each message on to the engine's log.
 */
using UnityEngine;

public static class Logger
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void Warning(string message)
    {
        Debug.LogWarning(message);
    }

    public static void Error(string message)
    {
        Debug.LogError(message);
    }
}
