/*
 * On pickup, runs the base handling and then sets the stuck state to NoStuck.
 */
using UnityEngine;


        public class StoneObs : ObstacleBase
        {
            public override void GetItem()
            {
                base.GetItem();

                GameData.Instance.StuckState = (int)KGameStuckCheck.NoStuck;
            }
        }
