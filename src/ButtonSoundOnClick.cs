/*
 * Plays one clip through an audio source this component adds to its own object, as soon as a
 * pointer presses down on it rather than on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DarkTonic.MasterAudio;

public class ButtonSoundOnClick : MonoBehaviour, IPointerDownHandler
{
    public AudioClip click;
    private AudioSource source;

    // Use this for initialization
    void Start()
    {
        source = gameObject.AddComponent<AudioSource>();
        source.clip = click;
        source.loop = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        source.Play();
    }
}
