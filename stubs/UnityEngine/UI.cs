// Stand-in for Unity's UI components (UnityEngine.UI): the text and image fields the game's scripts set.
using UnityEngine;

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite overrideSprite;
	}
}
