using UnityEngine;
using UnityEngine.UI;

public class time_time : MonoBehaviour {
 
		public float total_time;

		float goal_time;

		int seconds;
		int minutes;
	
		Text waqt;

		void Start () {
		
			// Time.time is scaled, so frozen time stops the countdown.
			goal_time = Time.time + total_time; //Setting Time For Game
			waqt=GetComponent<Text>();   // Accesing Text Component and attaching it on the UI canvas
				
		}

		void Update () {
		int time_left = (int)(goal_time - Time.time);  //Updating The Time
			minutes=time_left/60;
			seconds=time_left%60;
			if (minutes==0 && seconds==0) {  // If Timer becomes Zero Game Over is called
				PlayerPrefs.SetInt("cond",3);
				print("Times Up game over");  
				Invoke("LoadGameOverTime",1);   // Decides the Condition for Game Over
		
				}
			
			// Seconds used so far. For example, a total of 120 with 90 left gives 30.
			PlayerPrefs.SetInt("waqt",(int)-(time_left-total_time));   // To track of How much time player has used
			 waqt.text=minutes.ToString()+":"+seconds.ToString("00");   // Updates the current timer
			}

		void LoadGameOverTime(){
			PlayerPrefs.SetInt("Condition",2);
			Application.LoadLevel("GameOver");  // Loads to GmaeOver Method
		}
}
