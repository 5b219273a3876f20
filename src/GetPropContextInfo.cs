/*
 * Carries an obtained-prop prompt: an int-to-int dictionary held by reference, plus an optional
 * path and image name that default to empty.
 */
using System.Collections.Generic;

/// <summary>
/// 获得道具提示信息
/// </summary>
public class GetPropContextInfo : AbstractStruct
{
    public Dictionary<int, int> dictionary;
    
    public string Path;

    public string ImgName;
    
    public GetPropContextInfo(Dictionary<int, int> _dictionary, string path ="",string imgName = "")
    {
        dictionary = _dictionary;
        Path = path;
        ImgName = imgName;
    }
}
