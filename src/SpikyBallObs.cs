/*
 * Damages the runner by the serialized damage amount on pickup unless the runner is invincible;
 * the base pickup handling runs first either way.
 */
using UnityEngine;

public class SpikyBallObs : ObstacleBase
{
    public string spilyAnimationState;

    [SerializeField]
    public int damage;

    void Start()
    {

    }

    public override void GetItem()
    {
        base.GetItem();
        if (!SingletonNoMono<RoleService>.Instance.GetRunningRole().Invincible)
        {
            SingletonNoMono<RoleService>.Instance.GetRunningRole().TouchObstacle(true, damage);
        }
    }
}
