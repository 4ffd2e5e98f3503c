/*
 * Shows one tutorial instruction per mission, for 10 seconds, while the Demo preference is 1.
 * Start sets Mission to 10, so nothing shows until Mission becomes 0, 1 or 2. Update then shows
 * each of those instructions once, guarded by its own counter, and Disable clears the text and
 * Demo.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Demo : MonoBehaviour {

	public Text instrucion;
	public int k;
	public int p;
	public int b;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("Mission", 10);
		PlayerPrefs.SetInt ("DemoScene", 1);
	}
	
	// Update is called once per frame
	void Update () {

		if (PlayerPrefs.GetInt ("Mission") == 2 && k == 0 && PlayerPrefs.GetInt ("Demo") == 1) {
			k = k + 1;
			instrucion.text = "Kill  the  gang  members  mintioned  red  on  the  map  make  sure  all  are  dead";
			Invoke ("Disable",10f);
		}

		if (PlayerPrefs.GetInt ("Mission") == 0 && b == 0 && PlayerPrefs.GetInt ("Demo") == 1) {
			b = b+1;
			instrucion.text = "drive  the  car  to the  parking sign  mentioned  on  map  by  getting  near  the  car  and  pressing  drive  button";
			Invoke ("Disable",10f);
		}


		if ( PlayerPrefs.GetInt ("Mission") == 1 && p == 0 && PlayerPrefs.GetInt ("Demo") == 1) {
			p=p+1;
			instrucion.text = "meet  the  person  spoted  green  on  the  map";
			Invoke ("Disable",10f);
		}

	}

	/// <summary>
	/// Clearing Demo also stops any later mission from showing its instruction.
	/// </summary>
	void Disable(){
		instrucion.text = String.Empty;
		PlayerPrefs.SetInt ("Demo", 0);
	}

}
