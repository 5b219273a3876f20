/*
 * Adds the endless game mode to the player's unlocked modes once the unlocked pass reaches the
 * configured threshold.
 */
using UnityEngine;
public class EffectLogic
{

    public void GameModeLogic_init()
    {
        //自动解锁无尽模式
        if (DataCenter.Instance.PassData.curUnlockPass >= SingletonNoMono<GameGlobalData>.Instance.endlessModelUnlock)
        {
            DataCenter.Instance.PlayerData.GameModeStateAdd((int)EnumDataDef.GameMode.Endless);
        }

    }
}
