/*
 * Loads every clip from three Resources folders and maps clip names to indices. It creates one
 * looping BGM source plus eight SE and eight voice sources on its own GameObject. PlaySe and
 * PlayVoice only queue a request; Update plays at most one queued SE and one queued voice per
 * frame, each on the first idle source. Update also copies mute and volume from the SoundVolume
 * onto every source each frame. Volumes are saved and loaded through ES2 under fixed keys, and are
 * sent to the mixer as decibels only in Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

// 空いているスロットにSE再生を予約する
// 再生時にindex指定ではなく名前からSoundIndexを引く


public class SoundManager : SingletonMonoBehaviour<SoundManager>
{

    /// <summary>
    /// Read by Update every frame, so a changed field reaches the AudioSources on the next frame.
    /// </summary>
    public SoundVolume volume = new SoundVolume();

    public AudioMixer m_AudioMixer;

    AudioClip[] seClips;
    AudioClip[] bgmClips;
    AudioClip[] voiceClips;

    /// <summary>
    /// Upper limit on SE clips, and separately on voice clips, playing at once; a request made
    /// while every source is busy is dropped.
    /// </summary>
    const int cNumChannel = 8;

    AudioSource bgmSource;
    AudioSource[] seSources = new AudioSource[cNumChannel];
    AudioSource[] voiceSources = new AudioSource[cNumChannel];

    /// <summary>
    /// Clip name to position in the matching clip array. If two clips share a name, the later index
    /// wins.
    /// </summary>
    Dictionary<string, int> voiceIndexes = new Dictionary<string, int>();
    Dictionary<string, int> seIndexes = new Dictionary<string, int>();
    Dictionary<string, int> bgmIndexes = new Dictionary<string, int>();

    /// <summary>
    /// These queues hold clip indices. A duplicate index is not queued again, so a clip requested
    /// several times before Update runs plays once.
    /// </summary>
    Queue<int> seRequestQueue = new Queue<int>();
    Queue<int> voiceRequestQueue = new Queue<int>();

    public bool DebugLogON = false;

    void Awake()
    {
        // Assets/Resourcesフォルダからのパスを指定する。拡張子は不要。

        UnityEngine.Debug.unityLogger.logEnabled = DebugLogON;

        // A duplicate removes only this component, not its GameObject, and returns before creating
        // any sources.
        if (this != Instance)
        {
            Destroy(this);
            return;
        }

        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;

        for (int i = 0; i < seSources.Length; i++)
        {
            seSources[i] = gameObject.AddComponent<AudioSource>();
        }
        for (int i = 0; i < voiceSources.Length; i++)
        {
            voiceSources[i] = gameObject.AddComponent<AudioSource>();
        }


        // The order of LoadAll fixes the indices. Those indices are only valid for the arrays
        // loaded in this run.
        seClips = Resources.LoadAll<AudioClip>("Sound_SE");
        voiceClips = Resources.LoadAll<AudioClip>("Sound_VOICE");
        bgmClips = Resources.LoadAll<AudioClip>("Sound_BGM");

        for (int i = 0; i < voiceClips.Length; ++i)
        {
            voiceIndexes[voiceClips[i].name] = i;
        }

        for (int i = 0; i < seClips.Length; ++i)
        {
            seIndexes[seClips[i].name] = i;
        }

        for (int i = 0; i < bgmClips.Length; ++i)
        {
            bgmIndexes[bgmClips[i].name] = i;
        }
    }

    void Start()
    {
        // Lerp maps 0..1 linearly onto -80..0 dB: bgm 0.7 gives -24 dB, se 1 gives 0 dB. Within
        // this class the mixer is set only here.
        m_AudioMixer.SetFloat("BGMVolume", Mathf.Lerp(-80, 0, volume.bgm));
        m_AudioMixer.SetFloat("SEVolume", Mathf.Lerp(-80, 0, volume.se));
        m_AudioMixer.SetFloat("VoiceVolume", Mathf.Lerp(-80, 0, volume.voice));
        Debug.Log("Start Volumebgm " + volume.bgm);
    }

    public void SaveVolumeBgm()
    {
        ES2.Save(volume.bgm, "VolumeBGM");
    }

    public void SaveVolumeSE()
    {
        ES2.Save(volume.se, "VolumeSE");
    }

    public void SaveVolumeVoice()
    {
        ES2.Save(volume.voice, "VolumeVoice");
    }

    public void LoadVolumeBgm()
    {
        string bgmvolume = "VolumeBGM";
        // When the key is missing, the current value (default 0.7) is kept.
        if (ES2.Exists(bgmvolume)==true) volume.bgm = ES2.Load<float>(bgmvolume);
    }

    public void LoadVolumeSE()
    {
        string sevolume = "VolumeSE";
        if (ES2.Exists(sevolume) == true) volume.se = ES2.Load<float>(sevolume);
    }

    public void LoadVolumeVoice()
    {
        string voicevolume = "VolumeVoice";
        if (ES2.Exists(voicevolume) == true) volume.voice = ES2.Load<float>(voicevolume);
    }

    public void SaveVolumeAll()
    {
        SaveVolumeBgm();
        SaveVolumeSE();
        SaveVolumeVoice();
        Debug.Log("Save Volumebgm " + volume.bgm);
    }

    /// <summary>
    /// Loading fills volume only; Update applies it to the sources on the next frame, and the mixer
    /// is not touched.
    /// </summary>
    public void LoadVolumeAll()
    {
        LoadVolumeBgm();
        LoadVolumeSE();
        LoadVolumeVoice();
        Debug.Log("Load Volumebgm " + volume.bgm);
    }

    void Update()
    {
        bgmSource.mute = volume.mute;
        foreach (var source in seSources)
        {
            source.mute = volume.mute;
        }
        foreach (var source in voiceSources)
        {
            source.mute = volume.mute;
        }

        bgmSource.volume = volume.bgm;
        foreach (var source in seSources)
        {
            source.volume = volume.se;
        }
        foreach (var source in voiceSources)
        {
            source.volume = volume.voice;
        }

        // Only one request per queue is served per frame, so three queued SE play over three
        // frames.
        var queueCount = seRequestQueue.Count;
        if (queueCount != 0)
        {
            int index = seRequestQueue.Dequeue();
            playSeImpl(index);
        }
        queueCount = voiceRequestQueue.Count;
        if (queueCount != 0)
        {
            int index = voiceRequestQueue.Dequeue();
            playVoiceImpl(index);
        }
    }

    // SE再生 暇になったタイミングで次を一つだけ再生する
    // 空きがない場合は再生しない
    void playSeImpl(int index)
    {
        // An out-of-range index is ignored without any error.
        if (0 > index || seClips.Length <= index) return;

        // The first idle source takes the clip. If all are busy the request is discarded, not put
        // back in the queue.
        foreach (var source in seSources)
        {
            if (!source.isPlaying)
            {
                source.clip = seClips[index];
                source.Play();
                return;
            }
        }
    }

    // SEループ再生
    // 空きがない場合は再生しない
    void playSeImplLoop(int index)
    {
        if (0 > index || seClips.Length <= index) return;

        foreach (var source in seSources)
        {
            if (!source.isPlaying)
            {
                source.clip = seClips[index];
                // loop stays true on this source after the call. StopSe is the only place in this
                // class that sets it back to false.
                source.loop = true;
                source.Play();
                return;
            }
        }
    }

    void playVoiceImpl(int index)
    {
        if (0 > index || voiceClips.Length <= index) return;

        foreach (var source in voiceSources)
        {
            if (!source.isPlaying)
            {
                source.clip = voiceClips[index];
                source.Play();
                return;
            }
        }
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for an unknown name, and the string
    /// overloads below pass that on.
    /// </summary>
    public int GetSeIndex(string name)
    {
        return seIndexes[name];
    }

    public int GetVoiceIndex(string name)
    {
        return voiceIndexes[name];
    }

    public int GetBgmIndex(string name)
    {
        return bgmIndexes[name];
    }

    public void PlayBgm(string name)
    {
        int index = bgmIndexes[name];
        PlayBgm(index);
    }

    public void PlayBgm(int index)
    {
        if (0 > index || bgmClips.Length <= index) return;
        // Asking for the clip that is already set does not restart it. StopBgm clears clip, so
        // PlayBgm after StopBgm starts from the beginning.
        if (bgmSource.clip == bgmClips[index]) { return; }

        bgmSource.Stop();
        bgmSource.clip = bgmClips[index];
        bgmSource.Play();
    }

    public void StopBgm()
    {
        bgmSource.Stop();
        bgmSource.clip = null;
    }

    public void PlaySeLoop(string name)
    {
        PlaySeLoop(GetSeIndex(name));
    }
    public void PlaySe(string name)
    {
        PlaySe(GetSeIndex(name));
    }
    public void PlayVoice(string name)
    {
        PlayVoice(GetVoiceIndex(name));
    }

    public void PlaySeLoop(int index)
    {
        // Looping SE skip the queue and start within this same call.
        playSeImplLoop(index);
    }

    public void PlaySe(int index)
    {
        if (!seRequestQueue.Contains(index)) { seRequestQueue.Enqueue(index); }
    }

    public void PlayVoice(int index)
    {
        if (!voiceRequestQueue.Contains(index)) { voiceRequestQueue.Enqueue(index); }
    }

    public void StopSe()
    {
        // Pending requests are cleared first so Update does not start one again on the next frame.
        ClearAllSeRequest();
        foreach (var source in seSources)
        {
            source.loop = false;
            source.Stop();
            source.clip = null;
        }
    }

    public void StopVoice()
    {
        ClearAllVoiceRequest();
        foreach (var source in voiceSources)
        {
            source.Stop();
            source.clip = null;
        }
    }

    public void ClearAllSeRequest()
    {
        seRequestQueue.Clear();
    }

    public void ClearAllVoiceRequest()
    {
        voiceRequestQueue.Clear();
    }
}
