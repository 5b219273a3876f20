/*
 * Row type for the Data/XML/TaskData config: an id, description text, an icon name kept as a
 * string, and a reward dictionary of int pairs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using LitJson;


//任务数据
public class TaskData:ConfigDataT<TaskData>
{
    private const string CONFIG_PATH = "Data/XML/TaskData";
    public static readonly string fileName = CONFIG_PATH;

    //编号
    public int id { get; set; }
    //任务描述
    public string TaskTips { get; set; }
    //图标编号
    public string TaskIcon { get; set; }
    //任务奖励
    public Dictionary<int, int> TaskGet { get; set; }
  
}
