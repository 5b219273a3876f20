/*
 * Singleton that plays a named movie full screen on handheld devices, on a black background,
 * stretched to fill, and stoppable by input. The plain overload only starts playback. The callback
 * overloads start a coroutine that waits a set delay and then calls the supplied action, with or
 * without a parameter.
 */
using UnityEngine;
using System.Collections;

public class VideoTool : MonoSingleton<VideoTool>,VideoInterface
{

    #region 播放Video

    /// <summary>
    /// 播放视频
    /// </summary>
    public void PlayVideo(string vStrVideoName)
    {
        _BasePlayIphone(vStrVideoName);
    }
    /// <summary>
    /// 播放视频
    /// </summary>
    public void PlayVideo(string vStrVideoName, System.Action vPlayFinishCallBack, float vDelayTime)
    {

        StartCoroutine(_BasePlayIphone(vStrVideoName, vPlayFinishCallBack, vDelayTime));
    }
    /// <summary>
    /// 播放视频
    /// </summary>
    public void PlayVideo(string vStrVideoName, System.Action<object> vPlayFinishCallBack, object vCallBackParmar, float vDelayTime)
    {
        StartCoroutine(_BasePlayIphone(vStrVideoName, vPlayFinishCallBack, vCallBackParmar, vDelayTime));
    }

    #endregion

    #region 播放详细实现

    void _BasePlayIphone(string vStrVideoName)
    {
        Handheld.PlayFullScreenMovie(vStrVideoName, Color.black, FullScreenMovieControlMode.CancelOnInput,
            FullScreenMovieScalingMode.Fill);
    }
    IEnumerator _BasePlayIphone(string vStrVideoName, System.Action vPlayFinishCallBack, float vTime)
    {
        Handheld.PlayFullScreenMovie(vStrVideoName, Color.black, FullScreenMovieControlMode.CancelOnInput,
                FullScreenMovieScalingMode.Fill);

        // WaitForSeconds counts scaled time, so the callback fires after the given delay rather
        // than when the movie ends, and never fires while the time scale is zero.
        yield return new WaitForSeconds(vTime);

        // A null callback throws here.
        vPlayFinishCallBack();
    }
    IEnumerator _BasePlayIphone(string vStrVideoName, System.Action<object> vPlayFinishCallBack, object vCallBackParmar, float vTime)
    {
        Handheld.PlayFullScreenMovie(vStrVideoName, Color.black, FullScreenMovieControlMode.CancelOnInput,
            FullScreenMovieScalingMode.Fill);

        yield return new WaitForSeconds(vTime);

        // vCallBackParmar is handed to the callback as given.
        vPlayFinishCallBack(vCallBackParmar);
    }


    #endregion

}
