/*
 * Random numbers for the game's draws.
 */
public static class RandomHelper
{
    /// <summary>
    /// A whole number from 0 to max - 1.
    /// </summary>
    public static int GetRandom(int max)
    {
        return UnityEngine.Random.Range(0, max);
    }
}
