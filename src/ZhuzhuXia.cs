/*
 * Player role that adds timed item effects on top of Role: Magnet, Dash, TimeDash and MagicWand
 * take durations in milliseconds, convert them to seconds, for Magnet and the dashes stretch them
 * by the current pet's skill, and start a Timer. GameUpdate ticks these timers after the base
 * ones, so the matching Over callbacks fire only while the role updates. Win also shows a win
 * screen effect.
 */
using UnityEngine;
using DG.Tweening;

public class ZhuzhuXia : Role
{

    Transform MagnetParticle;
    
    public Timer DashTimer;
    float magicWandTime = 0f;
    Timer MagicWandTimer;

    Transform DashEffect;
    public ZhuzhuXia()
    {
    }

    public override void Init(int roleId)
    {
        // The parent is placed at local (7, 3, 0) before base.Init runs.
        transform.parent.localPosition = new Vector3(7, 3f, 0);
        base.Init(roleId);
    }

    protected override void GameUpdate()
    {
        base.GameUpdate();
        if (DashTimer != null)
        {
            DashTimer.Update(Time.deltaTime);
        }

        if (MagicWandTimer != null)
        {
            MagicWandTimer.Update(Time.deltaTime);
        }

        if (MagnetTimer != null)
        {
            MagnetTimer.Update(Time.deltaTime);
        }
        //////////////测试加速
        if (Input.GetKeyDown(KeyCode.D))
        {

            // Test key: Dash is called on the running role with a fixed item id.
            SingletonNoMono<RoleService>.Instance.GetRunningRole().Dash(10006);
        }

    }
   
    /// <summary>
    /// 磁铁
    /// </summary>
    Timer MagnetTimer;
    public override void Magnet(int itemId)
    {
       
        // Any earlier magnet particle is stopped first so only one shows.
        MonoSingleton<EffectManager>.Instance.StopEffect(MagnetParticle);
        magnetTime = 0;

        magnetTime = ConfigDataT<PropData>.dataMap[itemId].basisTime * 0.001f;
        GameData.Instance.MagnetUseNum++;
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.MagnetCnt, 1);
        AudioManager.Instance.PlayAudio("item_magnet", transform, true, false, EnumDataDef.AudioType.Sound);
        MagnetParticle = MonoSingleton<EffectManager>.Instance.PlayEffect(transform, "40013", true, true);

        if (PetSkillUtil.IsHasSkill(PetSkillNameDef.SKILL_7))
        {
            // The pet bonus is truncated to whole seconds: 5 s with skill value 200 adds (int)1.0
            // = 1 s for 6 s in all, while value 100 adds (int)0.5 = 0.
            magnetTime += (int)(magnetTime * ConfigDataT<PetData>.dataMap[DataCenter.Instance.PetDataHandle.curPetId].skill[PetSkillNameDef.SKILL_7] * 0.001f);
        }

        // Replaces MagnetTimer, so a new pickup runs the full new duration and the old timer is no
        // longer ticked.
        MagnetTimer = Timer.CreateTimer(magnetTime, MagnetOver);
    }



    void MagnetOver(ParamTable pt)
    {
        // Stops the particle and the looping sound started in Magnet and clears magnetTime.
        MonoSingleton<EffectManager>.Instance.StopEffect(MagnetParticle);
        magnetTime = 0;
        AudioManager.Instance.StopAudio("item_magnet");
    }
    /// <summary>
    /// 加速
    /// </summary>
    /// <param name="itemId"></param>
    public override void Dash(int itemId)
    {

   
        // Usage is counted and reported to the endless task system before the duration is worked
        // out.
        GameData.Instance.FlyUseNum++;
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.SprintCnt, 1);

        dashTime = ConfigDataT<PropData>.dataMap[itemId].basisTime * 0.001f;

        if (PetSkillUtil.IsHasSkill(PetSkillNameDef.SKILL_6))
        {
            // Same truncated pet bonus as Magnet, using SKILL_6.
            dashTime += (int)(dashTime * ConfigDataT<PetData>.dataMap[DataCenter.Instance.PetDataHandle.curPetId].skill[PetSkillNameDef.SKILL_6] * 0.001f);
        }

          // When the timer finishes, DashOver calls DeDash.
          DashTimer = Timer.CreateTimer(dashTime, DashOver);
       
    }

    void DashOver(ParamTable pd)
    {
        DeDash();
    }

    
    public override void TimeDash(float time)
    {
        GameData.Instance.FlyUseNum++;
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.SprintCnt, 1);
        // time is in milliseconds, so 3000 gives a 3 s dash before the pet bonus.
        dashTime = time * 0.001f;

        if (PetSkillUtil.IsHasSkill(PetSkillNameDef.SKILL_6))
        {
            dashTime += (int)(dashTime * ConfigDataT<PetData>.dataMap[DataCenter.Instance.PetDataHandle.curPetId].skill[PetSkillNameDef.SKILL_6] * 0.001f);
        }

        DashTimer = Timer.CreateTimer(dashTime, DashOver);
    }
       

    /// <summary>
    /// 取消加速
    /// </summary>
    public override void DeDash()
    {
        // Clears dashTime and stops DashEffect.
        dashTime = 0;
        MonoSingleton<EffectManager>.Instance.StopEffect(DashEffect);
    }

    public override void MagicWand(int itemId)
    {
        // basisTime is in milliseconds; MagicWandOver resets magicWandTime to 0 when the timer
        // ends.
        magicWandTime = ConfigDataT<PropData>.dataMap[itemId].basisTime * 0.001f;
        MagicWandTimer = Timer.CreateTimer(magicWandTime, MagicWandOver, null);
    }

    void MagicWandOver(ParamTable pd)
    {
        magicWandTime = 0;
    }

    public override void Win()
    {
        base.Win();
        // The screen effect is added after all of the base Win steps, including starting the
        // victory panel coroutine.
        ScreenEffectManager.Instance.CreateScreenEffect((uint)EScreenEffectType.Win);
    }
}
