/*
 * Random numbers for the game's draws.
 */
public static class RandomHelper
{
    private static System.Random mRandom = new System.Random();

    /// <summary>
    /// A whole number from 0 to max - 1.
    /// </summary>
    public static int GetRandom(int max)
    {
        return mRandom.Next(max);
    }
}
