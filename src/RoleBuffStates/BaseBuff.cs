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

		protected Transform ShowBuffEffct(string buff)
		{
			buffEffct = MonoSingleton<EffectManager>.Instance.PlayEffect(curRole.transform, buff, true, true);
			return buffEffct;
		}

		protected void HideBuffEffect()
		{
			if (buffEffct != null)
			{
				MonoSingleton<EffectManager>.Instance.StopEffect(buffEffct);
			}
		}

		protected Role curRole;

		protected Transform buffEffct;
	}
}
