using UnityEngine;

/// <summary>
/// The radio in the cab: plays its music source on demand.
/// </summary>
public class CarInsideRadio : MonoBehaviour
{
	public AudioSource radioSource;

	AudioSource Source
	{
		get
		{
			if (radioSource == null)
			{
				radioSource = GetComponent<AudioSource>();
			}
			return radioSource;
		}
	}

	public void StartPlay()
	{
		if (Source != null && !Source.isPlaying)
		{
			Source.Play();
		}
	}

	public void StopPlay()
	{
		if (Source != null)
		{
			Source.Stop();
		}
	}
}
