/*
 * Applies the player's melee hit to obstacles. Each trigger entry rereads GameData's attack and
 * scales it by this box's tag. It then finds an ObstacleBase on the collider or its parent and
 * calls BeAttack with the scaled attack and a knock-back. The BeAttack result decides which effect
 * values go to the player's move FSM. Init sets the knock-back from the tag, and because the
 * attack is read on every hit, a change to GameData.Instance.Atk applies at once.
 */
using UnityEngine;

public class HitBoxChecker : MonoBehaviour
{
    private int roleAtk = 0;
    private Camera MainCamera;

    private NormalMoveFSM normalFsm;
    private ObstacleBase item;

    private int spacetime = -1;

    /// <summary>
    /// Effect values for AttackEffect: SpaceTime when BeAttack returns true, MaxSpaceTime when it
    /// returns false, with 3 as the second argument in both cases.
    /// </summary>
    int MaxSpaceTime = 3;
    int SpaceTime = 1;

    private float HitBack = 8f;

    public void Start()
    {
       
       
    }
    public void Init()
    {
        roleAtk = GameData.Instance.Atk;
        if (transform.CompareTag("BoxType_atk3"))
        {
            HitBack = 9f;
        }
        else
        {
            HitBack = 8f;
        }
        
    }
    public void SetBoxEnable(bool isEnable)
    {
    }

    void OnTriggerEnter(Collider col)
    {
        roleAtk = GameData.Instance.Atk;
        roleAtk = SetRoleAtkAdd(roleAtk);

        if (col.CompareTag("Item"))
        {
            item = col.transform.GetComponent<ObstacleBase>();
            if (item != null)
            {
                if (item.BeAttack(roleAtk, HitBack))
                {
                    GameData.Instance.normalFsm.AttackEffect(SpaceTime, 3);
                }
                else
                {
                    GameData.Instance.normalFsm.AttackEffect(MaxSpaceTime, 3);
                }
            }
            else if (col.transform.parent != null)
            {
                // Falls back to the parent, so obstacles whose colliders sit on child objects are
                // still hit.
                item = col.transform.parent.GetComponent<ObstacleBase>();
                if (item != null)
                {
                    if (item.BeAttack(roleAtk, HitBack))
                    {
                        GameData.Instance.normalFsm.AttackEffect(SpaceTime, 3);
                    }
                    else
                    {
                        GameData.Instance.normalFsm.AttackEffect(MaxSpaceTime, 3);
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
    }

    /// <summary>
    /// Multiplier by tag is atk1 ×1, atk2 ×1.5, atk3 ×2, and ×1 for any other tag. The product is
    /// cast to int, so an attack of 15 on an atk2 box gives 22 (22.5 truncated).
    /// </summary>
    private int SetRoleAtkAdd(int nowatk)
    {
        float atkadd = 1;
        if (transform.CompareTag("BoxType_atk1"))
        {
            atkadd = 1;
        }
        else if (transform.CompareTag("BoxType_atk2"))
        {
            atkadd = 1.5f;
        }
        else if (transform.CompareTag("BoxType_atk3"))
        {
            atkadd = 2;
        }
        else
        {
            atkadd = 1;
        }
        nowatk = (int)(nowatk * atkadd);
        return nowatk;
    }
}
