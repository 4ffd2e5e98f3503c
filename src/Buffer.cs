/*
 * Clears the depth and color buffers to black every frame.
 */
using UnityEngine;

public class Buffer : MonoBehaviour {


	void Update(){
		
		GL.Clear (true, true, Color.black);

	}

}
