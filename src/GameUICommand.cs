/*
 * Loads a prefab from Resources and places it at a parent's origin, and strips a file name's
 * extension. The steps match the same-named GameCommand methods.
 */
using UnityEngine;
using System;

public class GameUICommand
{

	public static Transform InstantiatePrefab(string vPrefabPath, Transform vParent, bool worldPositionStays = true)
	{
		GameObject vPrefab = Resources.Load(vPrefabPath) as GameObject;
		if (vPrefab == null) return null;
		vPrefab = UnityEngine.Object.Instantiate(vPrefab, Vector3.zero, Quaternion.identity);
		RectTransform stageui = vPrefab.GetComponent<RectTransform>();
		// UI roots skip keeping their world pose. The three resets below override position, scale
		// and rotation for every object.
		vPrefab.transform.SetParent(vParent, null == stageui);

		vPrefab.transform.localPosition = Vector3.zero;
		vPrefab.transform.localScale = Vector3.one;
		vPrefab.transform.localRotation = Quaternion.identity;
		return vPrefab.transform;
	}
	public static string GetFilePathWithoutExtention(string fileName)
	{
		//1.获取  文件路径名 去掉后缀名后  文件全名的字符数
		return fileName.Substring(0, fileName.LastIndexOf('.'));
	}
}
