/*
 * Wraps one AudioSource for AudioManager, so InitAudio must run first; until then every call does
 * nothing or returns null. Music starts silent and Update fades it up each frame, while sounds
 * fire as one-shots of the source's clip.
 */
using UnityEngine;

public class AudioItem : MonoBehaviour
{
    private AudioSource CurAudioSrc;
    private EnumDataDef.AudioType audioType;

    public void InitAudio(EnumDataDef.AudioType audioType, AudioSource audioSrc)
    {
        this.audioType = audioType;
        CurAudioSrc = audioSrc;
    }

    public void PlayAudio()
    {
        if (CurAudioSrc == null)
            return;

        // Music restarts the source at volume 0 so Update can fade it in, which replaces any
        // volume the caller set on the source.
        if (audioType == EnumDataDef.AudioType.Music)
        {
            CurAudioSrc.volume = 0;
            CurAudioSrc.Play();
        }
        else
        {
            // PlayOneShot lets repeated plays of the same sound overlap.
            CurAudioSrc.PlayOneShot(CurAudioSrc.clip);
        }
    }

    public void StopAudio()
    {
        if (CurAudioSrc != null)
        {
            CurAudioSrc.Stop();
        }
    }

    public void Update()
    {
        if (CurAudioSrc != null)
        {
            if (audioType == EnumDataDef.AudioType.Music)
            {
                if (CurAudioSrc.isPlaying && CurAudioSrc.volume < 1)
                {
                    // Lerp with factor deltaTime only approaches 1 (at 60 fps, 0 becomes about
                    // 0.017 after one frame), so past 0.95 the volume snaps to 1 to end the fade.
                    if(CurAudioSrc.volume > 0.95f)
                    {
                        CurAudioSrc.volume = 1;
                        return;
                    }

                    CurAudioSrc.volume = Mathf.Lerp(CurAudioSrc.volume, 1, Time.deltaTime * 1);
                }
            }
        }
    }

    public AudioSource GetCurAudio()
    {
        return CurAudioSrc;
    }

    public Transform GetCurAudioTrans()
    {
        if (CurAudioSrc == null)
            return null;
        else
            return CurAudioSrc.transform;
    }
}
