/*
 * Picks the starting quality level (0 best .. 4 lowest that still shows effects) from the
 * device's processor count, before QualityHelper measures the frame rate.
 */
public static class ExtremeChecker
{
    public static int AutoChooseQualityLevel()
    {
        int cores = System.Environment.ProcessorCount;
        if (cores >= 4)
            return 0;
        if (cores >= 2)
            return 2;
        return 4;
    }
}
