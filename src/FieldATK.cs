/*
 * Area skill whose Init caches and disables its BoxCollider; DoSkill plays the named effect on
 * this transform, and EndSkill disables the box and stops that effect.
 */
using UnityEngine;

public class FieldATK : MonoBehaviour, SkillInterface
{
    private Transform bullet;

    private Timer fireTimer;
    private Transform effect;
    private int id;
    private BoxCollider skillBox;
    #region 接口方法
    public void Init(int id, Transform node = null)
    {
        this.id = id;
        skillBox = GetComponent<BoxCollider>();
        skillBox.enabled = false;
    }

    public void DoSkill(string effectName = null)
    {
        // effect holds the handle that EndSkill needs to stop it; a second DoSkill replaces it.
        effect = MonoSingleton<EffectManager>.Instance.PlayEffect(transform, effectName, false, true);
    }

    private void DoFire(ParamTable pt)
    {

    }

    public void EndSkill()
    {
        skillBox.enabled = false;
        MonoSingleton<EffectManager>.Instance.StopEffect(effect);
    }

    public void Update()
    {

    }

    public int GetID()
    {
        return id;
    }
    #endregion
}
