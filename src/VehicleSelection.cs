using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// i is the index of the car on show, from 0 to 2, and matches the child order of this object.
/// </summary>
public class VehicleSelection : MonoBehaviour {
	
	public GameObject right;   // Arrows for sidewards movement form one car to another
	public GameObject left;
	public GameObject loading;  // Loading Time
	public GameObject accleration;   // shows the Over all measurements of all the cars
	public GameObject speed;   // shows the Over all measurements of all the cars
	public GameObject handling;   // shows the Over all measurements of all the cars
	public GameObject lok;    // Check if the level is passed
	public GameObject next;   // Launches the Next scene
	public Text instruction;    // gives instructions
	public int i;
	private GameObject cars;    
	private AudioSource aud;
	private AudioClip click;
    void Start(){
	
			AdmobAd.Instance().LoadInterstitialAd(false);  //Setting Up Interstitial Ads
			
			aud=GetComponent<AudioSource>();
			click=Resources.Load("Click")as AudioClip;
			
			AdmobAd.Instance().DestroyBannerAd();			//Setting Up Banner Ads
			AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.Standard, AdmobAd.AdLayout.Top);
			AdmobAd.Instance().ShowBannerAd();
			
			cars=this.gameObject;
	}

	void Update () {
		
		// Scaled by timeScale, so the turntable stops while time is frozen. The rotation is per
		// frame, so its speed depends on frame rate.
		cars.transform.Rotate(new Vector3(0,0.25f*Time.timeScale,0));
		
		// Runs every frame. An unlocked car is written to "SelectedCar" again each frame. A locked
		// car leaves the previous selection stored and only hides Next.
		if(i==0){
			
			left.SetActive(false);
			accleration.GetComponent<RectTransform>().sizeDelta=new Vector2(30,10);
			speed.GetComponent<RectTransform>().sizeDelta=new Vector2(45,10);
			handling.GetComponent<RectTransform>().sizeDelta=new Vector2(63,10);

			// A missing key reads as 0, so the first car is always available.
			if(PlayerPrefs.GetInt("UnlockedLevel")>=0){
				PlayerPrefs.SetInt("SelectedCar",1);
				lok.gameObject.SetActive(false);
				next.SetActive(true);
				instruction.text=" ";
			}
			
			else{
				lok.SetActive(true);
				next.SetActive(false);
			}
		}
		
		else{
			left.SetActive(true);
		}
	
		if(i==1){
		
			accleration.GetComponent<RectTransform>().sizeDelta=new Vector2(63,10);
			speed.GetComponent<RectTransform>().sizeDelta=new Vector2(100,10);
			handling.GetComponent<RectTransform>().sizeDelta=new Vector2(70,10);
			
			// Greater than 10 means level 11 or higher. The third car below uses greater than 15,
			// which means level 16.
			if(PlayerPrefs.GetInt("UnlockedLevel")>10){
				PlayerPrefs.SetInt("SelectedCar",2);
				lok.gameObject.SetActive(false);
				next.SetActive(true);
				instruction.text=" ";
			}
			
			else{
				instruction.text="The car will be unlocked at Level 11";
				lok.SetActive(true);
				next.SetActive(false);
			}
		}
	
		if(i==2){
			right.SetActive(false);
			accleration.GetComponent<RectTransform>().sizeDelta=new Vector2(130,10);
			speed.GetComponent<RectTransform>().sizeDelta=new Vector2(120,10);
			handling.GetComponent<RectTransform>().sizeDelta=new Vector2(119,10);
			if(PlayerPrefs.GetInt("UnlockedLevel")>15){
				PlayerPrefs.SetInt("SelectedCar",3);
				lok.gameObject.SetActive(false);
				next.SetActive(true);
			}
			
			else{
				instruction.text="The car will be unlocked at Level 16";
				lok.SetActive(true);
				next.SetActive(false);
			}
		}
		
		else{
			right.SetActive(true);
		}
	
	}
	
	public void Right(){  //Onclick called of right Arrow
	
		
		// Deactivates the current child before changing i, so only one car is ever active.
		if(i<2){
			tun();
			transform.GetChild(i).gameObject.SetActive(false);
			i++;
			transform.GetChild(i).gameObject.SetActive(true);
		}
		
	}
	
	public void Left(){  //Onclick called of Left Arrow

		
		if(i>0){
			tun();
			transform.GetChild(i).gameObject.SetActive(false);
			i--;
			transform.GetChild(i).gameObject.SetActive(true);
		}
		
		else{
			left.SetActive(false);
		}
	}
	
	public void Next() {  //OnClick Called on pressing Next
		tun();
		loading.SetActive(true);
		print(PlayerPrefs.GetInt("SelectedCar")+" Car number");
		Application.LoadLevel("LevelSelection");
	}
	
	public void Back() {  //OnClick Called Pressing back
		tun();
		loading.SetActive(true);
		Application.LoadLevel("MainMenu");
		
	}
	
	public void tun(){   //Function to run Audio on clicking 
		aud.PlayOneShot(click);
	}
	
}
