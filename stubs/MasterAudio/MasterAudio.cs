// Stand-in for the Master Audio plug-in: sounds are logged and remembered, playlists keep their state.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static readonly List<string> SoundsPlayed = new List<string>();
        static PlaylistController controller;
        static float playlistMasterVolume = 1f;

        static MasterAudio() { Stubs.Engine.Resetting += Clear; }

        static void Clear()
        {
            SoundsPlayed.Clear();
            controller = null;
            playlistMasterVolume = 1f;
        }

        /// <summary>
        /// This is a plain object made on first use, whereas Master Audio's PlaylistController is a
        /// component in the scene.
        /// </summary>
        public static PlaylistController OnlyPlaylistController => controller ??= new PlaylistController();

        public static float PlaylistMasterVolume
        {
            get => playlistMasterVolume;
            set => playlistMasterVolume = Mathf.Clamp01(value);
        }

        /// <summary>
        /// Nothing is played and no result is returned. The name is only recorded in SoundsPlayed
        /// and logged.
        /// </summary>
        public static void PlaySound(string sType)
        {
            SoundsPlayed.Add(sType);
            Debug.Log("PlaySound " + sType);
        }

        public static void StartPlaylist(string playlistName)
        {
            var pc = OnlyPlaylistController;
            pc.PlaylistName = playlistName;
            pc.PlaylistState = PlaylistController.PlaylistStates.Playing;
            pc.ClipIndex = 0;
        }

        public static void StopPlaylist() => OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Stopped;

        public static void StopAllPlaylists() => StopPlaylist();

        /// <summary>
        /// Only the index moves on. With no clips behind it, it never wraps round or ends the
        /// playlist.
        /// </summary>
        public static void TriggerNextPlaylistClip()
        {
            var pc = OnlyPlaylistController;
            pc.ClipIndex++;
            pc.PlaylistState = PlaylistController.PlaylistStates.Playing;
        }

        // Stops every sound of the mixer (the sound groups); playlists are not part of it.
        public static void StopMixer() => Debug.Log("StopMixer");
    }

    public class PlaylistController
    {
        public enum PlaylistStates { Stopped, Playing }

        public PlaylistStates PlaylistState = PlaylistStates.Stopped;
        public string PlaylistName = string.Empty;
        public int ClipIndex;
    }

    public static class PersistentAudioSettings
    {
        public static float MusicVolume => PlayerPrefs.GetFloat("MA_musicVolume", 1f);

        public static float MixerVolume => PlayerPrefs.GetFloat("MA_mixerVolume", 1f);

        public static bool MixerMuted
        {
            get => PlayerPrefs.GetInt("MA_mixerMuted", 0) != 0;
            set => PlayerPrefs.SetInt("MA_mixerMuted", value ? 1 : 0);
        }
    }
}
