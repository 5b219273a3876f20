/*
 * Layer mask helpers.
 */
public static class LayerHelper
{
    /// <summary>
    /// The mask that holds only the given layer, e.g. 13 gives 1 << 13.
    /// </summary>
    public static int CreateInclusiveMask(int layer)
    {
        return 1 << layer;
    }
}
