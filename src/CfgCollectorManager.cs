/*
 * The system that holds the readers of the spawn tables (roads, items, scenery) and of the boss
 * logic tables. Each reader loads its table the first time it is asked for a row.
 */
public class CfgCollectorManager : SystemBase
{
    /// <summary>
    /// Set on the first read of Instance; the constructor is private, so that getter is the only
    /// place a manager is made.
    /// </summary>
    private static CfgCollectorManager mInstance;
    private static object _lock = new object();

    public static CfgCollectorManager Instance
    {
        get
        {
            // Two threads asking at once still create a single manager between them.
            lock (_lock)
            {
                if (mInstance == null)
                {
                    mInstance = new CfgCollectorManager();
                }
            }
            // Read after the lock is released, which works because mInstance only ever goes from
            // null to a manager.
            return mInstance;
        }
    }

    private CfgCollectorManager()
    {
        // The eight readers are made here, but none opens its file yet: each loads its table on
        // its first GetData.
        pRoadCfgReader = new CfgUnitReader<RoadCfgUnit>("Data/XML/RoadCfg");
        pItemCfgReader = new CfgUnitReader<ItemCfgUnit>("Data/XML/ItemCfg");
        pSceneryCfgReader = new CfgUnitReader<SceneryCfgUnit>("Data/XML/SceneryCfg");
        // Each BossLogic reader fills its row class's fields by name, logging cells that do not
        // convert.
        pBossLogicStandCfgReader = new BossLogicCfgReader<BL_StandData>("Data/XML/BL_StandData");
        pBossLogicTauntCfgReader = new BossLogicCfgReader<BL_TauntData>("Data/XML/BL_TauntData");
        pBossLogicAttackCfgReader = new BossLogicCfgReader<BL_AttackData>("Data/XML/BL_AttackData");
        pBossLogicEnterCfgReader = new BossLogicCfgReader<BL_EnterData>("Data/XML/BL_EnterData");
        pBossLogicDeadCfgReader = new BossLogicCfgReader<BL_DeadData>("Data/XML/BL_DeadData");
    }

    /// <summary>
    /// Private setters leave the constructor as the only place that sets a reader, so each reader
    /// keeps its loaded rows for the manager's life.
    /// </summary>
    public CfgUnitReader<RoadCfgUnit> pRoadCfgReader { get; private set; }
    public CfgUnitReader<ItemCfgUnit> pItemCfgReader { get; private set; }
    public CfgUnitReader<SceneryCfgUnit> pSceneryCfgReader { get; private set; }
    public BossLogicCfgReader<BL_StandData> pBossLogicStandCfgReader { get; private set; }
    public BossLogicCfgReader<BL_TauntData> pBossLogicTauntCfgReader { get; private set; }
    public BossLogicCfgReader<BL_AttackData> pBossLogicAttackCfgReader { get; private set; }
    public BossLogicCfgReader<BL_EnterData> pBossLogicEnterCfgReader { get; private set; }
    public BossLogicCfgReader<BL_DeadData> pBossLogicDeadCfgReader { get; private set; }
}
