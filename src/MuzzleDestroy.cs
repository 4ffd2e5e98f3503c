/*
 * Adds up frame time and destroys its object once the total passes 0.3 seconds.
 */
using UnityEngine;

public class MuzzleDestroy : MonoBehaviour
{
	public float time;


	private void Update()
	{
		time += Time.deltaTime;
		if (time > 0.3)
		{
			Destroy(gameObject);
		}
	}


}
