/*
 * At Start, silences the AudioSource on this object when the sound setting reports the mixer as
 * muted: it stops playback, turns off looping, mutes the source and sets its max distance to zero.
 * It acts only at Start or from the context menu, so unmuting later does not undo these changes.
 */
using UnityEngine;

public class SoundVolumeCheck : MonoBehaviour {
    public AudioSource targetAudioSource;

    public void Reset () {
        Init();
    }
    [ContextMenu("Init")]

    void Init()
    {
        targetAudioSource = gameObject.GetComponent<AudioSource>();
    }
    void Start () {
        CheckAudioSoundVolume();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    [ContextMenu("CheckAudioSoundVolume")]
    public void CheckAudioSoundVolume()
    {
        // Falls back to the source on this object when none is assigned.
        if(targetAudioSource==null)
        {
            Init();
        }

        if (targetAudioSource!=null)
        {
            if(SoundSetting.MixerMuted)
            {
                targetAudioSource.maxDistance = 0f;
                targetAudioSource.Stop();
                targetAudioSource.loop = false;
                targetAudioSource.mute = true;
                
            }
        }
    }
}
