/*
 * Turns a breakable box into a trigger and breaks it when an invincible runner touches it.
 * Breaking plays a material sound, counts the kill, reports it to props and endless tasks,
 * despawns the box and spawns its configured rewards, which fly into the current section. The
 * stuck state becomes MoveOutSideObs when the box breaks or the runner leaves it, and NoStuck when
 * a vulnerable runner touches it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 木箱子障碍物
/// </summary>
public class WoodenBoxObs : ObstacleBase
{
    private const string TAG = "WoodenBox";

    public override void Init()
    {
        var collider = transform.GetComponent<BoxCollider>();
        // As a trigger, the box reports touches without physically stopping the runner.
        collider.isTrigger = true;
    }

    public override void GetItem()
    {
        Role role = SingletonNoMono<RoleService>.Instance.GetRunningRole();
        if (role.Invincible)
        {
            GameData.Instance.StuckState = (int)KGameStuckCheck.MoveOutSideObs;
            // Breaks the box with no damage number, through the full reward path below.
            BeAttack(0);
        }
        else
        {
            GameData.Instance.StuckState = (int)KGameStuckCheck.NoStuck;
        }
    }

    public override bool BeAttack(int hpDecrease, float hitBack = 0)
    {
        string sound = string.Empty;
        if (id == 10012 || id == 10014)     //木箱
        {
            sound = "action_behit_wood";
        }
        else if (id == 10015)               //石头
        {
            sound = "action_behit_rock";
        }
        else if (id == 10013)               //冰
        {
            sound = "action_behit_ice";
        }
        // Counted here because the base BeAttack and OnDead are not called.
        ++GameData.Instance.KillObstacle;

        PropTotalInfo detailData = new PropTotalInfo((int)EnumDataDef.GameInMode.ModeDestroyOb, Vector3.zero, 0, EnumDataDef.GameOtherInfo.BarInfo, EnumDataDef.GameOtherInfo.DestroyOb);
        MonoSingleton<PropManager>.Instance.PropDetailItem(detailData);

        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.ObDestroy, 1);


        AudioManager.Instance.PlayAudio(sound, transform, false);

        GameData.Instance.StuckState = (int)KGameStuckCheck.MoveOutSideObs;

        SpawnManager.Instance.DespawnItem(transform);
        MonoSingleton<EffectManager>.Instance.PlayEffect(transform.position, "40014");
        Dictionary<int, int> dict = ConfigDataT<PropData>.dataMap[id].hitBarrierOutput;
        // Each entry maps a spawn name to a count, so an entry with key k and value 3 spawns three
        // items named by k's digits.
        foreach (KeyValuePair<int, int> kp in dict)
        {
            for (int i = 0; i < kp.Value; i++)
            {
                Transform item = SpawnManager.Instance.SpawnItem(TAG, kp.Key.ToString());
                if(item != null)
                {
                    // Detached from its parent, turned, and placed at the box's position, then
                    // registered with the box's section so the section tracks it.
                    item.parent = null;
                    item.Rotate(new Vector3(-90.0f, 0.0f, 0.0f));
                    item.transform.position = transform.position;

                    PropsBase pb = item.GetComponent<PropsBase>();
                    if (null != pb)
                    {
                        mParentSection.AddItem(pb);
                        pb.SetParentSection(mParentSection);
                        pb.SetDetailInfo();
                        pb.Init();
                        pb.AddWingAndFly();
                        mParentSection.AddItem(pb);
                    }
                }
            }
        }
        // Score comes from the same config row as the drops.
        ObUpdateScore(transform, ConfigDataT<PropData>.dataMap[id].uiScore);
        return true;
    }

	private void OnTriggerExit(Collider other)
	{
		GameData.Instance.StuckState = (int)KGameStuckCheck.MoveOutSideObs;
	}
}
