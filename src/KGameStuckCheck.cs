/*
 * Whether the role is held up by an obstacle (kept as an int in GameData.StuckState): NoStuck
 * while it touches one, MoveOutSideObs once the obstacle is broken or left.
 */
public enum KGameStuckCheck
{
    NoStuck = 0,
    MoveOutSideObs = 1,
}
