/*
 * Plays a star sound when Twinkel is called and shows extra star objects according to the stored
 * StarCondition.
 */
using UnityEngine;

public class StarSound : MonoBehaviour
{
	public AudioClip star;

	public GameObject star2;

	public GameObject star3;

	private AudioSource aud;

	private void Start()
	{
		aud = GetComponent<AudioSource>();
	}

	public void Twinkel()
	{
		aud.PlayOneShot(star);
		print("Twinkel");
		// A value of 2 shows the second star. A value of 3 also shows the third star half a second
		// later. Other values show neither.
		if (PlayerPrefs.GetInt("StarCondition") == 2)
		{
			star2.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("StarCondition") == 3)
		{
			star2.SetActive(true);
			Invoke("Star3", 0.5f);
		}
	}

	private void Star3()
	{
		star3.SetActive(true);
	}
}
