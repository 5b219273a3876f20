/// <summary>
/// Shared game constants: object pool names, a save path, the reference screen size, a camera
/// distance and two gift ids.
/// </summary>
public class GameParam
{
    public const string ITEM_POOL = "ItemPool";

    public const string ROAD_POOL = "RoadPool";

    public const string SCENERY_POOL = "SceneryPool";

    public const string EFFECT_POOL = "EffectPool";

    public const string UI_POOL = "UIPool";

    /// <summary>
    /// Static rather than const because persistentDataPath is read at runtime, when the class is
    /// first initialised.
    /// </summary>
    public static string DEFAULT_SAVE_PATH = UnityEngine.Application.persistentDataPath;

    public const int DEFAULT_SCREEN_WIDTH = 1280;

    public const int DEFAULT_SCREEN_HEIGHT = 720;

    public const float DEFAULT_SCREEN_WIDTH_F = 1280.0f;

    public const float DEFAULT_SCREEN_HEIGHT_F = 720.0f;

    /// <summary>
    /// 1280 / 720 gives about 1.778, a 16:9 ratio.
    /// </summary>
    public const float DEFAULT_ASPECT_RATIO = DEFAULT_SCREEN_WIDTH_F / DEFAULT_SCREEN_HEIGHT_F;

    public const float CAMERA_DISTANCE = 15.4f;

    public const int GIFT_PINK_DOG = 50001;

    public const int GIFT_MONKEY = 50003;

}
