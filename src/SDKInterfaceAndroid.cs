/*
 * Declares two plain data holders with public members and no behaviour: SolravioMode groups four
 * strings, and TaskLagicSaveInfo holds twelve integer counters that default to zero.
 */
using UnityEngine;

public class SolravioMode{
    public string gamemode { get; set; }
    public string giftmode { get; set; }
    public string orderID { get; set; }
    public string extension { get; set; }
}

public class TaskLagicSaveInfo
{
	public int pEndPoint;
	public int KillMasterNum;
	public int SingleJumprNum;
	public int MultJumprNum;
	public int MagnetUseNum;
	public int HugeUseNum;
	public int FlyUseNum;
	public int KillObstacle;
	public int BoundCount;
	public int GoldStarNum;
	public int SilverStarNum;
	public int CopperStarNum;
}
