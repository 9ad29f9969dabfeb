using UnityEngine;

/// <summary>
/// Plays the level's clips, such as SavePoint.
/// </summary>
public class SoundHandler : MonoBehaviour
{
	public static SoundHandler instance;
	public AudioSource Source;
	public AudioClip SavePoint;

	void Awake()
	{
		instance = this;
	}

	public void PlayClip(AudioClip clip)
	{
		Source.clip = clip;
		Source.Play();
	}
}
