/*
 * Drives bus ambience. While the door is open, crowd sound fades up and the music playlist volume
 * fades down, and both return when it closes. Get-on and get-off clips are drawn at random from
 * free lists so that none repeats until every clip in the list has played. The static Instance
 * refers to the most recently awakened component. Fades run every frame on unscaled time, so they
 * continue while the game is paused.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class SoundsStmosphere : MonoBehaviour {
    public static SoundsStmosphere Instance = null;

    /// <summary>
    /// Crowd volume target while the door is open; it starts at 0, so it must be set in the
    /// inspector for the crowd to be heard.
    /// </summary>
    public float doorOpenHumanSoundVolume = new float();
    public bool isDoorOpen = false;
    public float soundVolumeLerpSpeed;

    public AudioSource humanSounds;

    /// <summary>
    /// Minimum and maximum delay in seconds before a second clip plays; get-off sounds use the same
    /// range.
    /// </summary>
    public Vector2 randomGetOnSoundInterval;
    public bool hasPlayGetOnSound = false;
    public bool hasPlayGetOffSound = false;

    public float getOnDistanceOffset = 1f;
    public float getOffDistanceOffset = 0.5f;

    public int getOnCount = 2;
    public List<AudioSource> getOnBusSounds = new List<AudioSource>();
    public List<AudioSource> useGetOnBusSounds = new List<AudioSource>();
    public int getOffCount = 2;
    public List<AudioSource> getOffBusSounds = new List<AudioSource>();
    public List<AudioSource> useGetOffBusSounds = new List<AudioSource>();


    /// <summary>
    /// Playlist volume saved when the door opens; music fades back to this level and is reset to it
    /// when the door closes.
    /// </summary>
    public float fadeOutMusicOldVolume = 1f;
    public float fadeOutMusicCurrentVolume = 1f;
    /// <summary>
    /// With a saved volume of 1 and this ratio of 0.25, music fades toward 0.25 while the door is
    /// open.
    /// </summary>
    public float fadeOutMusicVolumeRatio = 0.25f;
    public float fadeOutMusicTime=1f;
    public bool fadeOutMusicWhenDoorOpen = true;
    private void Awake()
    {
        Instance = this;
    }
    void Start ()
    {
        SoundSetting.AdditionMusicAudio(humanSounds);

        SoundSetting.AdditionSoundAudio(getOnBusSounds, true);
        SoundSetting.AdditionSoundAudio(useGetOnBusSounds, true);
        SoundSetting.AdditionSoundAudio(getOffBusSounds, true);
        SoundSetting.AdditionSoundAudio(useGetOffBusSounds, true);
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(isDoorOpen)
        {
            // Each frame closes a fixed share of the gap to the target, so volume eases toward it
            // without overshooting as long as speed × frame time stays at or below 1.
            humanSounds.volume = Mathf.Lerp(humanSounds.volume, doorOpenHumanSoundVolume, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
        }
        else
        {
            humanSounds.volume = Mathf.Lerp(humanSounds.volume, 0, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
        }

        if(fadeOutMusicWhenDoorOpen)
        {
            if(isDoorOpen)
            { 
                fadeOutMusicCurrentVolume = Mathf.Lerp(fadeOutMusicCurrentVolume, fadeOutMusicOldVolume * fadeOutMusicVolumeRatio, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
            }
            else
            {
                fadeOutMusicCurrentVolume = Mathf.Lerp(fadeOutMusicCurrentVolume, fadeOutMusicOldVolume, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
            }

            // Written every frame while this option is on, so any other assignment to the playlist
            // volume is replaced; SetMusicVolue changes the base level instead.
            MasterAudio.PlaylistMasterVolume = fadeOutMusicCurrentVolume;
        }
	}

    public void PlayRandomGetOnSounds()
    {
        // Plays at most once per door opening, because OpenBusDoor clears the flag: one clip now
        // and one more after a random delay.
        if(hasPlayGetOnSound)
        {
            return;
        }
        hasPlayGetOnSound = true;
        Debug.Log("PlayRandomGetOnSounds" + Time.time);
        PlayRandomSoundInList(ref getOnBusSounds, ref useGetOnBusSounds);
        DOVirtual.DelayedCall(Random.Range(randomGetOnSoundInterval.x, randomGetOnSoundInterval.y), () =>
        {
            PlayRandomSoundInList(ref getOnBusSounds, ref useGetOnBusSounds);
        }, true);
    }
    public void PlayRandomSoundInList(ref List<AudioSource> freeList, ref List<AudioSource> usedList)
    {
        // Once every clip has been used, all of them return to the free list, so each plays once
        // before any repeats.
        if(freeList.Count<1)
        {
            freeList.AddRange(usedList);
            usedList.Clear();
        }
        if(freeList.Count>0)
        {
            // The integer range excludes its upper bound, so the modulo always gives a valid
            // index; with 3 clips a roll of 250 picks index 1.
            AudioSource targetSource = freeList[Random.Range(0, freeList.Count * 100) % freeList.Count];
            freeList.Remove(targetSource);
            usedList.Add(targetSource);
            targetSource.Play();
        }
    }
    public void PlayRandomGetOffSounds()
    {
        if (hasPlayGetOffSound)
        {
            return;
        }
        Debug.Log("PlayRandomGetOffSounds" + Time.time);
        hasPlayGetOffSound = true;
        PlayRandomSoundInList(ref getOffBusSounds, ref useGetOffBusSounds);
        DOVirtual.DelayedCall(Random.Range(randomGetOnSoundInterval.x, randomGetOnSoundInterval.y), () =>
        {
            PlayRandomSoundInList(ref getOffBusSounds, ref useGetOffBusSounds);
        }, true);
    }
    public void OpenBusDoor()
    {
        hasPlayGetOnSound = false;
        hasPlayGetOffSound = false;
        isDoorOpen = true;

        fadeOutMusicOldVolume = MasterAudio.PlaylistMasterVolume;
        fadeOutMusicCurrentVolume = fadeOutMusicOldVolume;
    }
    public void CloseBusDoor()
    {
        isDoorOpen = false;
        // Music returns to the saved level at once instead of fading back.
        fadeOutMusicCurrentVolume = fadeOutMusicOldVolume;
        MasterAudio.PlaylistMasterVolume = fadeOutMusicOldVolume;
    }
    /// <summary>
    /// Sets both values so the current level and the level the fades return to follow the new music
    /// volume.
    /// </summary>
    public void SetMusicVolue(float volume)
    {
        fadeOutMusicOldVolume = volume;
        fadeOutMusicCurrentVolume = volume;
    }
}
