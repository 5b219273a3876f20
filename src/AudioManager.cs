/*
 * Caches one AudioItem per audio id, building it on first play from the clip at Resources path
 * Audio/{id} and reusing it afterwards. Playback is gated by the player's music or sound switch in
 * DataCenter. The other methods query, stop or destroy cached items by id, and all cached objects
 * are destroyed when the system's level unloads.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : SystemBase
{
    private Dictionary<string, AudioItem> AudioDic = new Dictionary<string, AudioItem>();

    private static object mLock = new object();    
    private static AudioManager mInstance = null;
    /// <summary>
    /// Lazily created under a lock, so concurrent first calls get the same instance.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new AudioManager();
                }
                return mInstance;
            }
            
        }
    }

    /// <summary>
    /// A UI sound: played on the UI camera.
    /// </summary>
    public void PlayAudio(string audioId)
    {
        PlayAudio(audioId, DataCenter.Instance.PlayerData.UICameraTrans);
    }

    /// <summary>
    /// sender, loop, isPlayOnAwake and volume are applied only when the item is created; later
    /// calls with the same id reuse the cached item and ignore them.
    /// </summary>
    public void PlayAudio(string audioId, Transform sender, bool loop = false, bool isPlayOnAwake = false, EnumDataDef.AudioType type = EnumDataDef.AudioType.Sound, float volume = 1.0f)
    {
        if (type == EnumDataDef.AudioType.Music)
        {
            if (!DataCenter.Instance.PlayerData.IsMusicOpen)
                return;
        }
        else
        {
            if (!DataCenter.Instance.PlayerData.IsSoundOpen)
                return;
        }

        AudioItem item;
        // A destroyed Unity object compares equal to null, so an item whose object was destroyed,
        // for example along with its sender parent, is rebuilt here.
        if (!AudioDic.ContainsKey(audioId) || AudioDic[audioId] == null)
        {
            Object clip = Resources.Load(string.Format( "Audio/{0}", audioId), typeof(AudioClip));
            // A missing clip caches nothing, so every later call tries the load again.
            if (clip == null)
                return;

            GameObject audiogo = new GameObject(string.Format("Audio_{0}", audioId));
            // Parenting to the sender makes the source follow it, and destroying the sender
            // destroys the source too.
            audiogo.transform.SetParent(sender);
            audiogo.transform.position = sender.transform.position;

            AudioSource audioSrc = audiogo.AddComponent<AudioSource>();
            item = audiogo.AddComponent<AudioItem>();
            item.InitAudio(type, audioSrc);

            audioSrc.clip = clip as AudioClip;
            audioSrc.loop = loop;
            audioSrc.playOnAwake = isPlayOnAwake;
            audioSrc.volume = volume;

            if (isPlayOnAwake)
            {
                audioSrc.Play();
            }
            AudioDic[audioId] = item;
        }

        item = AudioDic[audioId];
        item.PlayAudio();
    }

    public float GetAudioTime(string audioId)
    {
        if (AudioDic.ContainsKey(audioId))
        {
           // Ids never played, or whose clip failed to load, were never cached, so they return 0.
           return AudioDic[audioId].GetCurAudio().clip.length;
        }

        return 0;
    }

    public void StopAudio(string audioId)
    {
        if (AudioDic.ContainsKey(audioId))
        {
            AudioDic[audioId].StopAudio();
        }
    }

    public bool IsHasAudio(string audioId)
    {
        return AudioDic.ContainsKey(audioId);
    }

    public bool IsAudioPlaying(string audioId)
    {
        bool isPlaying = false;

        if (AudioDic.ContainsKey(audioId))
        {
            AudioItem item = AudioDic[audioId];
            AudioSource audio = item.GetCurAudio();

            if (audio != null)
            {
                isPlaying = audio.isPlaying;
            }
        }

        return isPlaying;
    }

    public void RemoveAudio(string audioId)
    {
        if (AudioDic.ContainsKey(audioId))
        {
            // Destroying the AudioSource's GameObject also removes the AudioItem attached to it.
            GameObject.Destroy(AudioDic[audioId].GetCurAudioTrans().gameObject);
            AudioDic.Remove(audioId);
        }
    }

    public void ClearAllAudio()
    {
        if (AudioDic != null && AudioDic.Count > 0)
        {
            foreach (var item in AudioDic)
            {
                if (item.Value.GetCurAudioTrans() != null)
                {
                    GameObject.Destroy(item.Value.GetCurAudioTrans().gameObject);
                }
            }

            AudioDic.Clear();
        }
    }

    protected override void OnSystemLevelGoingUnload()
    {
        base.OnSystemLevelGoingUnload();

        ClearAllAudio();
    }
}
