using UnityEngine;

public class UIImageDot : UIImage
{
    //小红点图片名字
    private const string ImgName = "Img";

    //子物体图片红点
    public Transform ChildImg;

    protected override void OnCreate()
    {
        base.OnCreate();

        gameObject.SetActive(true);

        //得到图片小红点GameObject
        ChildImg = transform.Find(ImgName);

        //判断小红点存在与否
        if(null == ChildImg)
        {
            Debug.LogError("UIImageDot Havn't Img Name");
        }
    }

    /// <summary>
    /// 显示和隐藏
    /// </summary>
    /// <param name="flag"></param>
    public void ShowAndHide(bool flag)
    {
        if (null != ChildImg)
        {
            ChildImg.gameObject.SetActive(flag);
        }
    }

    /// <summary>
    /// 开始UI动画
    /// </summary>
    /// <param name="time">播放时间</param>
    /// <param name="fromPos">起始位置</param>
    /// <param name="toPos">结束位置</param>
    public void BeginAnimation(float time,Vector3 fromPos,Vector3 toPos)
    {

    }


}
