using UnityEngine;

public class Multires : MonoBehaviour
{
	private float x;

	private float y;

	private SpriteRenderer render;

	private void Start()
	{
		x = 800f;
		y = 480f;
		float screenWidth = (float)Screen.width;
		float screenHeight = (float)Screen.height;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		render = (SpriteRenderer)base.gameObject.GetComponent<SpriteRenderer>().GetComponent<Renderer>();
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(render.transform.localScale);
		float scaleX = base.transform.localScale.x;
		// Stretches x by the screen aspect over the 800x480 design aspect; 1920x1080 gives 0.6 *
		// 1.778 = 1.067.
		float newScaleX = scaleX * 480f / 800f * screenWidth / screenHeight;
		base.transform.localScale = new Vector3(newScaleX, base.transform.localScale.y, base.transform.localScale.z);
		// The same factor on x position keeps the sprite proportionally placed.
		float newPosX = base.transform.localPosition.x * 480f / 800f * screenWidth / screenHeight;
		base.transform.localPosition = new Vector3(newPosX, base.transform.localPosition.y, base.transform.localPosition.z);
	}
}
