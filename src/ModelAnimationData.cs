/// <summary>
/// One row of the model animation table: a named clip for a model, its FirstFrame to LastFrame
/// range, a looping flag, and rotation and position lock flags.
/// </summary>
public class ModelAnimationData : ConfigDataT<ModelAnimationData>
{
    public static readonly string fileName = "Data/XML/ModelAnimationData";

    public string ModelId { get; set; }

    public string ModelName { get; set; }

    public string AnimationName { get; set; }

    public int FirstFrame { get; set; }

    public int LastFrame { get; set; }

    public bool Loop { get; set; }

    public bool LockRotation { get; set; }

    public bool LockY { get; set; }

    public bool LockXZ { get; set; }

    public string GetCallBack { get; set; }
}
