/*
 * Two-second hit reaction. Enter shows the injury screen effect and a score popup and makes the
 * role invincible, and Exit ends invincibility and restores white.
 */
using UnityEngine;

namespace RoleBuffStates
{
	public class InjuryBuff : BaseBuff
	{
		public override void Enter()
		{
			base.Enter();
			this.injuryTime = 2f;
			ScreenEffectManager.Instance.CreateScreenEffect((uint)EScreenEffectType.Injury);
			MiscUIAnimation.DowndateScoreShow(GameData.Instance.Player.transform, true, "Prefabs/Base/UpScore");
			this.curRole.Invincible = true;
		}

		public override bool Execute()
		{
			// injuryTime*5 % 2 picks the colour: 1.9s gives 1.5 (red) and 1.7s gives 0.5 (white),
			// so the colour alternates every 0.2s. The method returns false once the time reaches
			// zero.
			this.flashColor = (this.injuryTime * 5f % 2f > 1f) ? Color.red : Color.white;
			this.curRole.meshRenderer.material.SetColor("_Color", this.flashColor);
			this.injuryTime -= Time.deltaTime;
			return this.injuryTime > 0f;
		}

		public override void Exit()
		{
			base.Exit();
			this.curRole.Invincible = false;
			this.curRole.meshRenderer.material.SetColor("_Color", Color.white);
		}

		private float injuryTime;

		private Color flashColor;
	}
}
