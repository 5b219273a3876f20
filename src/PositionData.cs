/*
 * Holds a world position and a mode-state string as a settable data record.
 */
using UnityEngine;

public class PositionData : AbstractStruct
{
	
	public PositionData() : base() //的确是自定义类型的字段，由StructConfigData设置数值,应设置成无需构造id 的类值类型
	{
		
	}
	
	

    public Vector3 Position { get; set; }

    public string modeState { get; set; }
}
