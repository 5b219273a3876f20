/*
 * The game's start: the host puts this component on the first scene's object. It keeps itself
 * across level loads, hosts the game's coroutines (Instance), starts the systems once and hands
 * them the frame calls, the level loads and the quit. On quit the session's time is added to the
 * saved online time, which the online-time activity counts over sessions.
 */
using UnityEngine;

public class GameInterface : MonoBehaviour
{
    public static GameInterface Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        SystemManager.Instance.Initialize();
    }

    void Update()
    {
        SystemManager.Instance.Update(Time.deltaTime);
    }

    void FixedUpdate()
    {
        SystemManager.Instance.FixedUpdate(Time.fixedDeltaTime);
    }

    void LateUpdate()
    {
        SystemManager.Instance.LateUpdate(Time.deltaTime);
    }

    void OnLevelWasLoaded(int level)
    {
        SystemManager.Instance.OnLevelWasLoaded(level);
    }

    void OnApplicationQuit()
    {
        PlayerData playerData = DataCenter.Instance.PlayerData;
        playerData.LandFifthActivtyGameTime += Time.realtimeSinceStartup;
        playerData.SaveConfigData();
        SystemManager.Instance.Destroy();
    }
}
