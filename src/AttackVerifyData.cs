//策划修改发送给我的AttackVerifyData.xml文件
//我这里自动化生成AttackVerify配置和数据定义
public class AttackVerifyData
{
    /// <summary>
    /// Each property mirrors one column of the attack-check XML; the _f and _s suffixes match the
    /// float and string types used here.
    /// </summary>
    public int _id { get; set; }
    public float boxSizeX_f { get; set; }
    public float boxSizeY_f { get; set; }
    public float boxSizeZ_f { get; set; }
    public float boxPosX_f { get; set; }
    public float boxPosY_f { get; set; }
    public float boxPosZ_f { get; set; }
    public float time_f { get; set; }
	public string animMethodName_s { get; set; }
}
