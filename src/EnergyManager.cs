/*
 * Energy (prop 10040): a level costs energyPassConsume points; below the cap energyRecoverValue
 * one point comes back every energyRecoverTime minutes, counted from PlayerData.EngeryTime (the
 * same clock the top bar shows), also for the time the game was closed.
 */
using System;

public class EnergyManager : SystemBase
{
    const int ENERGY_ID = (int)EnumDataDef.PropDataName.OwnEnergy;

    private static object mLock = new object();
    private static EnergyManager mInstance = null;
    public static EnergyManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new EnergyManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// Energy of a new save.
    /// </summary>
    public int EneryInit()
    {
        return GameGlobalData.Instance.energyStartValue;
    }

    public bool EneryEnough()
    {
        return DataCenter.Instance.PlayerData.PropDataInfo[ENERGY_ID] >= GameGlobalData.Instance.energyPassConsume;
    }

    /// <summary>
    /// Starts the chosen level: spends its energy and changes to the game state.
    /// </summary>
    public void EneryPassInfoAction()
    {
        SpendAndPlay();
    }

    /// <summary>
    /// Plays the level again from a run (pause, defeat, victory): spends its energy and changes to
    /// the game state.
    /// </summary>
    public void EneryPauseAction()
    {
        SpendAndPlay();
    }

    /// <summary>
    /// Offers more energy: the shop's energy page.
    /// </summary>
    public void EnergyPackageShow()
    {
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<ShopPanel>(EnumDataDef.ShopPage.Physic).Show();
    }

    void SpendAndPlay()
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        if (pd.MinusProp(ENERGY_ID, GameGlobalData.Instance.energyPassConsume))
        {
            DataCenter.Instance.PlayerData = pd;
            GameStateManager.Instance.ChangeGS<GSGame>();
        }
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);

        PlayerData pd = DataCenter.Instance.PlayerData;
        int cap = GameGlobalData.Instance.energyRecoverValue;
        int energy = pd.PropDataInfo[ENERGY_ID];
        if (energy >= cap)
        {
            // At the cap no point is on its way: the wait for the next one starts when energy
            // drops below it.
            pd.EngeryTime = DateTime.Now;
            return;
        }

        int minutes = GameGlobalData.Instance.energyRecoverTime;
        int points = (int)((DateTime.Now - pd.EngeryTime).TotalMinutes / minutes);
        if (points > 0)
        {
            pd.PropDataInfo[ENERGY_ID] = Math.Min(cap, energy + points);
            pd.EngeryTime = pd.EngeryTime.AddMinutes(points * minutes);
            DataCenter.Instance.PlayerData = pd;
        }
    }
}
