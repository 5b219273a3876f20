/*
 * Declares the fields of one record-mission configuration entry, keyed by id, with its reward as
 * an int-to-int map and fileName giving its resource path.
 */
using System.Collections.Generic;

public class RecordMissionData : ConfigDataT<RecordMissionData>
{
	private const string CONFIG_PATH = "Data/XML/MissionRecordData";
	public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }

    public string missionIcon { get; set; }

    public string missionContent { get; set; }

    public Dictionary<int,int> reward { get; set; }

    public int parameter { get; set; }

    public int forntId { get; set; }

    public int backId { get; set; }

    public int jumpUI { get; set; }
}
