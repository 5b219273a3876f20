/*
 * Small helpers shared by the loaders. Log joins its arguments into one line of the game's log.
 */
using UnityEngine;

public static class Utils
{
    public static void Log(params object[] args)
    {
        Debug.LogWarning(string.Concat(args));
    }
}
