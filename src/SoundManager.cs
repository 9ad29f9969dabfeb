using UnityEngine;

/// <summary>
/// Plays the button click on the first source, and the clips of Clips on the second.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager obj;
	public AudioSource Source1;
	public AudioSource Source2;
	public AudioClip ClickSound;
	public AudioClip[] Clips;

	void Awake()
	{
		obj = this;
	}

	public void Buttonclicksound()
	{
		Source1.clip = ClickSound;
		Source1.Play();
	}

	/// <summary>
	/// Plays Clips[index] on the second source, repeating it when loop is 1.
	/// </summary>
	public void PlaySource2Clip(int index, int loop)
	{
		Source2.clip = Clips[index];
		Source2.loop = loop == 1;
		Source2.Play();
	}
}
