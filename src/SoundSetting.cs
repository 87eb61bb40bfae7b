using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// Keeps the scene's own audio sources in line with the saved audio settings: music sources are muted
/// while the music volume is zero, sound sources while the mixer is muted or at zero.
/// </summary>
public static class SoundSetting
{
	static List<AudioSource> musicSources = new List<AudioSource>();
	static List<AudioSource> soundSources = new List<AudioSource>();

	public static bool MixerMuted
	{
		get { return PersistentAudioSettings.MixerMuted || PersistentAudioSettings.MixerVolume <= 0f; }
	}

	public static void AdditionMusicAudio(AudioSource source)
	{
		Add(musicSources, source);
		Apply();
	}

	// With applyNow the settings are applied to every source registered so far.
	public static void AdditionSoundAudio(List<AudioSource> sources, bool applyNow)
	{
		for (int i = 0; i < sources.Count; i++)
		{
			Add(soundSources, sources[i]);
		}
		if (applyNow)
		{
			Apply();
		}
	}

	static void Add(List<AudioSource> list, AudioSource source)
	{
		if (source != null && !list.Contains(source))
		{
			list.Add(source);
		}
	}

	static void Apply()
	{
		// Sources of unloaded scenes are dropped.
		musicSources.RemoveAll(s => s == null);
		soundSources.RemoveAll(s => s == null);
		bool musicMuted = PersistentAudioSettings.MusicVolume <= 0f;
		foreach (AudioSource source in musicSources)
		{
			source.mute = musicMuted;
		}
		foreach (AudioSource source in soundSources)
		{
			source.mute = MixerMuted;
		}
	}
}
