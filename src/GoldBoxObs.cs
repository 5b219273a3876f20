/*
 * Clears the stuck state to NoStuck after the base pickup handling.
 */
using UnityEngine;


	public class GoldBoxObs : ObstacleBase
	{
		public override void GetItem()
		{
			base.GetItem();
		
			GameData.Instance.StuckState = (int)KGameStuckCheck.NoStuck;

		}
	}
