using UnityEngine;

/// <summary>
/// Sits beside the music's AudioSource on the object tagged "AudioManager" and applies the saved
/// sound setting to it.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager Instance;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		GetComponent<AudioSource> ().mute = !UserDataManager.Instance.SoundOnOff;
	}
}
