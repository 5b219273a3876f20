using UnityEngine;
using DG.Tweening;

public class ZhuzhuXia : Role
{

    Transform MangnetParticle;
    
    public Timer DashTime;
    float magicWandTime = 0f;
    Timer MagicWandTime;

    Transform DashEffect;
    public ZhuzhuXia()
    {
    }

    public override void Init(int roleId)
    {
        transform.parent.localPosition = new Vector3(7, 3f, 0);
        base.Init(roleId);
    }

    protected override void GameUpdate()
    {
        base.GameUpdate();
        if (DashTime != null)
        {
            DashTime.Update(Time.deltaTime);
        }

        if (MagicWandTime != null)
        {
            MagicWandTime.Update(Time.deltaTime);
        }

        if (MagnetTime != null)
        {
            MagnetTime.Update(Time.deltaTime);
        }
        //////////////测试加速
        if (Input.GetKeyDown(KeyCode.D))
        {

            SingletonNoMono<RoleService>.Instance.GetRunningRole().Dash(10006);
        }

    }
   
    /// <summary>
    /// 磁铁
    /// </summary>
    Timer MagnetTime;
    public override void Magnet(int itemId)
    {
       
        MonoSingleton<EffectManager>.Instance.StopEffect(MangnetParticle);
        magnetTime = 0;

        magnetTime = ConfigDataT<PropData>.dataMap[itemId].basisTime * 0.001f;
        GameData.Instance.MagnetUseNum++;
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.MagnetCnt, 1);
        AudioManager.Instance.PlayAudio("item_magnet", transform, true, false, EnumDataDef.AudioType.Sound);
        MangnetParticle = MonoSingleton<EffectManager>.Instance.PlayEffect(transform, "40013", true, true);

        if (PetSkillUtil.IsHasSkill(52007))
        {
            magnetTime += (int)(magnetTime * ConfigDataT<PetData>.dataMap[DataCenter.Instance.PetDataHandle.curPetId].skill[52007] * 0.001f);
        }

        MagnetTime = Timer.CreateTimer(magnetTime, MagnetOver);
    }



    void MagnetOver(ParamTable pt)
    {
        MonoSingleton<EffectManager>.Instance.StopEffect(MangnetParticle);
        magnetTime = 0;
        AudioManager.Instance.StopAudio("item_magnet");
    }
    /// <summary>
    /// 加速
    /// </summary>
    /// <param name="itemId"></param>
    public override void Dash(int itemId)
    {

   
        GameData.Instance.FlyUseNum++;
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.SprintCnt, 1);

        dashTime = ConfigDataT<PropData>.dataMap[itemId].basisTime * 0.001f;

        if (PetSkillUtil.IsHasSkill(52006))
        {
            dashTime += (int)(dashTime * ConfigDataT<PetData>.dataMap[DataCenter.Instance.PetDataHandle.curPetId].skill[52006] * 0.001f);
        }

          DashTime = Timer.CreateTimer(dashTime, DashOver);
       
    }

    void DashOver(ParamTable pd)
    {
        DeDash();
    }

    
    public override void TimeDash(float time)
    {
        GameData.Instance.FlyUseNum++;
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.SprintCnt, 1);
        dashTime = time * 0.001f;

        if (PetSkillUtil.IsHasSkill(52006))
        {
            dashTime += (int)(dashTime * ConfigDataT<PetData>.dataMap[DataCenter.Instance.PetDataHandle.curPetId].skill[52006] * 0.001f);
        }

        DashTime = Timer.CreateTimer(dashTime, DashOver);
    }
       

    /// <summary>
    /// 取消加速
    /// </summary>
    public override void DeDash()
    {
        dashTime = 0;
        MonoSingleton<EffectManager>.Instance.StopEffect(DashEffect);
    }

    public override void MagicWand(int itemId)
    {
        magicWandTime = ConfigDataT<PropData>.dataMap[itemId].basisTime * 0.001f;
        MagicWandTime = Timer.CreateTimer(magicWandTime, MagicWandOver, null);
    }

    void MagicWandOver(ParamTable pd)
    {
        magicWandTime = 0;
    }

    public override void Win()
    {
        base.Win();
        ScreenEffectManager.Instance.CreateScreenEffect(10002);
    }
}
