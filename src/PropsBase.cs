/*
 * An item the role picks up (stars, coins, hearts, dash, magnet): picking it adds its score and
 * count, runs the role's reaction named in PropData.bumpRoleCallBack, and returns it to its pool.
 * While the role's magnet lasts, near items are drawn to the role. Items dropped by a broken box
 * fly out of it first.
 */
using System.Reflection;
using DG.Tweening;
using UnityEngine;

public class PropsBase : ItemBase
{
    private const float MAGNET_RANGE = 8f;

    private bool mIsGot;

    public override void Init()
    {
        base.Init();
        mIsGot = false;
        isUseAbsorbing = false;
        FlyID = 0;
    }

    public void SetDetailInfo()
    {
        SetDetailInfo(mSectionID, mItemIndex);
    }

    /// <summary>
    /// The item jumps out ahead of where it is; its pick then counts its ui score (flyId 1).
    /// </summary>
    public void AddWingAndFly(int flyId = 1)
    {
        FlyID = flyId;
        transform.DOMove(transform.position + new Vector3(Random.Range(1f, 4f), 1.5f, 0f), 0.4f);
    }

    public override void GetItem()
    {
        if (mIsGot)
        {
            return;
        }
        mIsGot = true;

        GameCommand.AddValueByPropID(id, FlyID);
        AudioManager.Instance.PlayAudio("item_get", transform, false, true, EnumDataDef.AudioType.Sound, 1f);

        PropData data;
        if (ConfigDataT<PropData>.dataMap.TryGetValue(id, out data) && !string.IsNullOrEmpty(data.bumpRoleCallBack))
        {
            Role role = SingletonNoMono<RoleService>.Instance.GetRunningRole();
            MethodInfo method = role.GetType().GetMethod(data.bumpRoleCallBack);
            method.Invoke(role, method.GetParameters().Length == 0 ? null : new object[] { id });
        }

        Recycle(true);
    }

    void Update()
    {
        Role role = SingletonNoMono<RoleService>.Instance.GetRunningRole();
        if (mIsGot || role == null || role.magnetTime <= 0f)
        {
            return;
        }
        Vector3 target = role.transform.position + Vector3.up * 0.8f;
        if (isUseAbsorbing || Vector3.Distance(target, transform.position) < MAGNET_RANGE)
        {
            isUseAbsorbing = true;
            transform.position = Vector3.Lerp(transform.position, target, Mathf.Min(1f, 10f * Time.deltaTime));
        }
    }
}
