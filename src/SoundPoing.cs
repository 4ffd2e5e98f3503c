/*
 * Adds its own audio source at start and plays the Click resource clip when called, unless the
 * animator's Close flag is set.
 */
using UnityEngine;

public class SoundPoing : MonoBehaviour
{
	public Animator anim;

	private AudioSource aud;

	private AudioClip poing;

	private void Start()
	{
		aud = gameObject.AddComponent<AudioSource>();
		poing = Resources.Load("Click") as AudioClip;
	}

	public void SoundMoment()
	{
		if (!transform.GetComponent<Animator>().GetBool("Close"))
		{
			aud.PlayOneShot(poing);
		}
	}
}
