/*
 * Plays the game's audio under one object that survives scene loads. Background music uses a
 * single source built from the "Audio/bgm" prefab and reused for every track change. Each effect
 * spawns an "Audio/otherSound" object that is destroyed when its clip ends. The mute flag blocks
 * new effects and is copied onto the music source.
 */
using UnityEngine;

public class AudioManagerMono : pvz_monobase {


    private bool soundMute=false;

    private AudioSource bgm;
    private void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        CreateBackMusic("bgm_music");
    }

    public void AddSound(string path)
    {
        // While muted, no effect object is created, so muting affects only effects requested
        // afterwards.
        if (soundMute == true)
            return;
        AudioClip  tempClip = Resources.Load("Audio/"+path) as AudioClip;
        GameObject prefab=Resources.Load("Audio/otherSound") as GameObject;
        GameObject obj = GameObject.Instantiate(prefab)as GameObject;
        if (null != obj)
        {
            obj.transform.parent = this.transform;
            obj.transform.localPosition = Vector3.zero;
            AudioSource audiosource= obj.GetComponent<AudioSource>();
            audiosource.PlayOneShot(tempClip);
            // The object is destroyed after the clip length in seconds, e.g. a 0.8 s clip is
            // removed 0.8 s later.
            Destroy(audiosource.gameObject, tempClip.length);
        }
    }
    /// <summary>
    /// 改变音效的音量
    /// </summary>
    /// <param name="volume"></param>
    public void ChangeVolume(float volume)
    {
        // This is the global listener volume, so it also scales the music.
        AudioListener.volume = volume;
    }
    /// <summary>
    ///设置音效静音 
    /// </summary>
    /// <param name="OnOff">true  为静音</param>
    public void ChangeSoundMute(bool OnOff)
    {
        soundMute = OnOff;
        if (null != bgm) {
            bgm.mute = OnOff;
        }
    }
    public void CreateBackMusic(string name)
    {
        // Only the first call builds the music source. Later calls stop it, swap the clip, reset
        // volume to 1 and replay.
        if (null == bgm)
        {
            GameObject bgmobj=Resources.Load("Audio/bgm")as GameObject;
            GameObject obj = GameObject.Instantiate(bgmobj)as GameObject;
            bgm = obj.GetComponent<AudioSource>();
            AudioClip tempclip = Resources.Load("Audio/" + name) as AudioClip;
		    bgm.audio.clip=tempclip;
            bgm.audio.Play();
            bgm.mute = soundMute;
            bgm.transform.parent = this.transform;
        }
        else {
            bgm.audio.Stop();
		    AudioClip tempclip = Resources.Load("Audio/"+name)as AudioClip ;
		    bgm.audio.clip=tempclip;
		    bgm.volume=1;
		    bgm.audio.Play();
            bgm.mute = soundMute;
        }
    }
}
