/*
 * Declares one prop's configuration fields. Code looks them up by id through
 * ConfigDataT<PropData>.dataMap, as PlayerData.MinusProp does to build its shortage message from
 * name.
 */
using System.Collections.Generic;

public class PropData : ConfigDataT<PropData>
{
	public static readonly string fileName = "Data/XML/PropData"; 
	
    public string name { get; set; }

    public string type { get; set; }

    public string tips { get; set; }

    public bool fly { get; set; }

    public int flytime { get; set; }

    public int getScore { get; set; }
    public int basisTime { get; set; }

    public int getGold { get; set; }

    public int uiScore { get; set; }

	public Dictionary<int, int> hitBarrierOutput { get; set; }
	public string bumpRoleCallBack { get; set; }
	/// <summary>
	/// 拾取时显示的泡泡(For Role)
	/// </summary>
	public string propBubble { get; set; }
    public int searchShopID { get; set; }
}
