/*
 * Base of the melee attacks: entering plays the attack's effect and arms its hit boxes (the
 * role's hitboxCheckerList entries tagged BoxType_<clip>), which are hidden again when the clip
 * ends or the attack is left.
 */
using System.Collections.Generic;

namespace RoleAniStates
{
    public class AttackBase : BaseRoleState
    {
        protected List<HitBoxChecker> atkBoxs;
        protected string effectName;

        protected void initBoxs()
        {
            atkBoxs = new List<HitBoxChecker>();
            if (curRole.hitboxCheckerList == null)
            {
                return;
            }
            for (int i = 0; i < curRole.hitboxCheckerList.Count; i++)
            {
                if (curRole.hitboxCheckerList[i].CompareTag("BoxType_" + aniName))
                {
                    atkBoxs.Add(curRole.hitboxCheckerList[i]);
                }
            }
        }

        public override void Enter()
        {
            base.Enter();
            MonoSingleton<EffectManager>.Instance.PlayEffect(curRole.transform, effectName, false, true);
            for (int i = 0; i < atkBoxs.Count; i++)
            {
                atkBoxs[i].Init();
                atkBoxs[i].gameObject.SetActive(true);
            }
        }

        public override void OnAnimateEnd()
        {
            base.OnAnimateEnd();
            HideBoxs();
        }

        public override void Exit()
        {
            base.Exit();
            HideBoxs();
        }

        void HideBoxs()
        {
            for (int i = 0; i < atkBoxs.Count; i++)
            {
                curRole.HideHitBox(curRole.hitboxCheckerList.IndexOf(atkBoxs[i]));
            }
        }
    }
}
