// Stand-in for the Realistic Car Controller plug-in: the car's control state, engine and speed.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public bool engineRunning = true;
    public float maxspeed = 220f;
    // km/h; the host sets it as the car would report it.
    public float speed;

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
        if (!engineRunning) speed = 0f;
    }
}

public class RCCSkidmarks : MonoBehaviour
{
}

public static class RCCCreateAudioSource
{
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {
        var child = new GameObject(audioName);
        child.transform.SetParent(go.transform, false);
        var source = child.AddComponent<AudioSource>();
        source.minDistance = minDistance;
        source.maxDistance = maxDistance;
        source.volume = volume;
        source.clip = audioClip;
        source.loop = loop;
        if (playNow) source.Play();
        if (destroyAfterFinished) Object.Destroy(child);
        return source;
    }
}
