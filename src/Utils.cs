using UnityEngine;

public class Utils {
	/// <summary>
	/// Maps a coordinate from an 800x480 layout to the screen. getX(400) on a 1920-wide screen
	/// gives 960.
	/// </summary>
	public static float getX(float valX){  // This Method is for limiting the Objects to 800 width and this method is applied in the Entire project
		float fV= (valX / 800)*100;
		return (fV/100) * Screen.width;
	}
	
	public static float getY(float valY){  // This Method is for limiting the Objects to 480 height and this method is applied in the Entire project
		float fV= (valY / 480)*100;
		return (fV/100) * Screen.height;
	}

	public bool isBackKeyPressed(){
		// If this function return true , back button is pressed else it returns false.
		return ((Input.GetKeyDown(KeyCode.Escape)));
	}
}
