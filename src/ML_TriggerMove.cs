/*
 * A walking enemy that calls SetKinematic(false) after init and SetKinematic(true) when a role
 * enters its trigger. It replaces ML_Move's trigger handling without calling base, so mStabState
 * is not changed.
 */
using UnityEngine;

public class ML_TriggerMove : ML_Move
{
    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mAttachObstacle.SetKinematic(false);
    }

    protected override void NotifyTriggerEnter(GameObject thisGameObject, Collider other1)
    {
        Role role = other1.gameObject.GetComponentInParent<Role>();

        if (null != role)
        {
            mAttachObstacle.SetKinematic(true);
        }
    }
}
