/*
 * On start, forces landscape orientation and stretches this object's horizontal scale and x
 * position by the screen's aspect ratio relative to an 800x480 design aspect.
 */
using UnityEngine;

public class Multires : MonoBehaviour
{
	private float designWidth;

	private float designHeight;

	private SpriteRenderer render;

	private void Start()
	{
		designWidth = 800f;
		designHeight = 480f;
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		render = GetComponent<SpriteRenderer>();
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(render.transform.localScale);
		float scaleX = transform.localScale.x;
		// The factor is (480/800)*(width/height): on a 1280x720 screen that is 0.6*1.778≈1.067, so
		// an x scale of 1 becomes about 1.067, while an 800x480 screen leaves it unchanged.
		float newScaleX = scaleX * designHeight / designWidth * screenWidth / screenHeight;
		transform.localScale = new Vector3(newScaleX, transform.localScale.y, transform.localScale.z);
		float newPosX = transform.localPosition.x * designHeight / designWidth * screenWidth / screenHeight;
		transform.localPosition = new Vector3(newPosX, transform.localPosition.y, transform.localPosition.z);
	}
}
