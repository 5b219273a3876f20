/*
 * Counts the current endless task: in an endless run, an action of the task's type adds to the
 * run's count and tells the panels (EndlessTaskUpdate); SaveEndlessData hands the count to the
 * save, where a task whose count is reached is done and the next one opens.
 */
public class EndlessTaskManager : SingletonNoMono<EndlessTaskManager>
{
    public void SendTaskMsg(EnumDataDef.EndlessTaskType type, int count = 1)
    {
        GameState gs = GameStateManager.Instance.pCurrentGS;
        if (gs == null || gs.pGameMode != EGameMode.EndlessGame)
        {
            return;
        }

        MissionNoEndData task;
        if (!ConfigDataT<MissionNoEndData>.dataMap.TryGetValue(DataCenter.Instance.PlayerData.curEndlessTaskID, out task)
            || task.missionTypeId != (int)type)
        {
            return;
        }

        GameData.Instance.CurEndlessTaskCnt += count;
        SingletonNoMono<MessageCenter>.Instance.Run(BindingDataBase.ClassType.EndlessTaskUpdate.ToString(), new EndlessTaskData(type, count));
    }

    public void SaveEndlessData()
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        pd.CurEndlessTaskCnt = GameData.Instance.CurEndlessTaskCnt;
        pd.ExecuteEndlessTask();
        DataCenter.Instance.PlayerData = pd;
    }
}
