/*
 * Common base for buffs. Enter stores the running role in curRole, so overrides call base.Enter
 * before touching curRole. ShowBuffEffect attaches an effect to that role and keeps its transform,
 * and both Exit and Interrupted stop it through HideBuffEffect.
 */
using UnityEngine;

namespace RoleBuffStates
{
	public class BaseBuff : IBuffFSM
	{
		public virtual void Enter()
		{
			this.curRole = SingletonNoMono<RoleService>.Instance.GetRunningRole();
		}

		public virtual bool Execute()
		{
			return true;
		}

		public virtual void Exit()
		{
			this.HideBuffEffect();
		}

		public virtual void Interrupted()
		{
			this.HideBuffEffect();
		}

		protected Transform ShowBuffEffect(string buff)
		{
			buffEffect = MonoSingleton<EffectManager>.Instance.PlayEffect(curRole.transform, buff, true, true);
			return buffEffect;
		}

		protected void HideBuffEffect()
		{
			if (buffEffect != null)
			{
				MonoSingleton<EffectManager>.Instance.StopEffect(buffEffect);
			}
		}

		protected Role curRole;

		protected Transform buffEffect;
	}
}
