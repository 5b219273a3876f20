/*
 * Applies a skill projectile's hit to obstacles. On trigger entry it rereads GameData's attack and
 * scales it by the skillHurt of the current skill id. It then calls BeAttack on an ObstacleBase
 * found on the collider or its parent, followed by OnHitTarget, a hook subclasses can override.
 * Init stores the starting id, and SetRoleAtkAdd replaces it with the id from a SkillInterface or
 * Bullet on the same object when one is present.
 */
using UnityEngine;

public class MagicHitBoxChecker : MonoBehaviour
{
    private int SpaceTime = 0;
    private int roleAtk = 0;
    protected int id;
    private ObstacleBase item;

    int MaxSpaceTime = 3;

    private float HitBack = 8f;

    public virtual void Init(int id)
    {
        roleAtk = GameData.Instance.Atk;
        this.id = id;
    }
    
    protected  virtual void OnTriggerEnter(Collider col)
    {
        roleAtk = GameData.Instance.Atk;
        roleAtk = SetRoleAtkAdd(roleAtk);

        if (col.CompareTag("Item"))
        {
            item = col.transform.GetComponent<ObstacleBase>();
            if (item != null)
            {
                // Only a false result plays AttackEffect here, while OnHitTarget runs whatever
                // BeAttack returns.
                if (item.BeAttack(roleAtk, HitBack))
                {
                }
                else
                {
                    GameData.Instance.normalFsm.AttackEffect(MaxSpaceTime, 3);
                }

                OnHitTarget();
            }
            else if (col.transform.parent != null)
            {
                item = col.transform.parent.GetComponent<ObstacleBase>();
                if (item != null)
                {
                    if (item.BeAttack(roleAtk, HitBack))
                    {
                    }
                    else
                    {
                        GameData.Instance.normalFsm.AttackEffect(MaxSpaceTime, 3);
                    }

                    OnHitTarget();
                }
            }
        }
    }

    protected virtual void OnHitTarget()
    {
    }

    private int SetRoleAtkAdd(int nowatk)
    {
        float atkadd = 1;
        if (transform.GetComponent<SkillInterface>()!=null)
        {
             id = transform.GetComponent<SkillInterface>().GetID();
        }
        else if (transform.GetComponent<Bullet>() != null)
        {
             id = transform.GetComponent<Bullet>().GetID();
        }
        // Id 0 leaves the attack unscaled; otherwise the RoleSkill entry for the id supplies the
        // factor, e.g. skillHurt 1.5 turns an attack of 20 into 30.
        if (id == 0)
        {
            atkadd = 1;
        }
        else
        {
            atkadd = ConfigDataT<RoleSkill>.dataMap[id].skillHurt;
        }
        nowatk = (int)(nowatk * atkadd);
        return nowatk;
    }
}
