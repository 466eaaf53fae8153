using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class MasterPlayer : MonoBehaviour 
{
	//panels references
	public GameObject GameScreen_Panel;
	
	public GameObject LevelComplete_Panel;
	
	public GameObject LevelFailed_Panel;
	
	public GameObject Timeup_Panel;
	
	public GameObject Pause_Panel;
	
	public GameObject GameComplete_Panel;
	
	public GameObject GameReady_Panel;
	
	public GameObject Car_Control;
	
	UILabel GetReadyTimer;
	
	UILabel Score;
	
	UISprite TimerInstruction;
	
	//To check game start or not
	
	public static bool GameStart;
	
	string levelname;
	
	//eference of car prafebs
	
	public GameObject Player1;
	
	public GameObject Player2;
	
	public GameObject Player3;
	
	public GameObject Player4;
	
	GameObject player;
	
	string player_name;
	
	GameObject Player_2;
	
	public static bool ParkingCondition;
	
	public int life = 3;//after 3 hit loose the level
	
	//references
	
	public GameObject life1;
	
	public GameObject life2;
	
	public GameObject life3;

	public GameObject collisionsprite;
	
	GameObject Arrow_1;
	
	//admob ads vaibale to refer script from admob
	
    private BannerView bannerView;
    
    private InterstitialAd interstitial;

    MonoBehaviour jsobject;
    
    
	void Start () 
	{
		
		RequestInterstitial();
		
		ParkingCondition=true;
		
		//Instanceiate player 
		
		player_name = PlayerPrefs.GetString("Carname");
		
		if (player_name =="car1")
		{
			player = Instantiate(Player1,transform.position,Quaternion.identity)as GameObject;
		
			ParkingTrigger.PlayerCar=player;
		}
		
		else if (player_name =="car2")
		{
			player = Instantiate(Player2,transform.position,Quaternion.identity)as GameObject;
		
			ParkingTrigger.PlayerCar=player;
		}
		
		else if (player_name =="car3")
		{
			player = Instantiate(Player3,transform.position,Quaternion.identity)as GameObject;
		
			ParkingTrigger.PlayerCar=player;
		}
		else if (player_name =="car4")
		{
			player = Instantiate(Player4,transform.position,Quaternion.identity)as GameObject;
		
			ParkingTrigger.PlayerCar=player;
		}
		
		player.transform.rotation =transform.rotation;
		
		transform.parent=player.transform;
		
		
		//Player_2 In Scene
		
		Player_2=GameObject.Find("Player_2");
		
		//Audiosources which control sound that is in player assign to player
		
		ParkingTrigger.Audio_2=GameObject.Find("Audio_2");
		
		//Deactivate Audio_2
		
		ParkingTrigger.Audio_2.SetActive(false);
		
		//Arrow which control the Hit balance of players
		
		Arrow_1=GameObject.Find("Arrow_1");
		
		Arrow_1.transform.parent=player.transform;
		
		Arrow_1.transform.localPosition=new Vector3(0,4.2f,1.7f);
		
		Arrow_1.transform.localScale=new Vector3(0.8f,0.9f,1.2f);
		
		
		
		Debug.Log(Arrow_1.transform.position);
		Debug.Log(Arrow_1.transform.localPosition);
		
		
		//Volume
		
		MasterAudio.MasterVolumeLevel=PlayerPrefs.GetFloat("SFXvoulme");
		MasterAudio.PlaylistMasterVolume=PlayerPrefs.GetFloat("Musicvoulme");
		
		//Calculation of current level for continuing the game
		
		levelname = "Level"+(PlayerPrefs.GetInt("LevelCompleted")+1);
		
		// At Level Start Stop the movment of player
		
		player.rigidbody.isKinematic=true;
		
		
		//To show the collisioneffect  we enable the sprite and after that for sometime it disable
		
		collisionsprite.GetComponent<UISprite>().enabled=false;
		
		//countdownname
		
		GetReadyTimer =  GameObject.Find("CountDown").GetComponent<UILabel>();
		
		Score  = GameObject.Find("Score").GetComponent<UILabel>();
		
	
		
		//Panel intialize
		
		GameReady_Panel.SetActiveRecursively(true);
		
		Car_Control.SetActiveRecursively(false);
		
		GameScreen_Panel.SetActiveRecursively(false);
		
		LevelComplete_Panel.SetActiveRecursively(false);
		
		LevelFailed_Panel.SetActiveRecursively(false);
		
		Timeup_Panel.SetActiveRecursively(false);
		
		Pause_Panel.SetActiveRecursively(false);
		
		GameComplete_Panel.SetActiveRecursively(false);
		
		GameStart=false;
		
		//start the get ready sequence
		
		StartCoroutine(GetReady());
		
		
	}
	
	void Update()
	{
		//If android back button press-----
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            Time.timeScale=1;
            SMGameEnvironment.Instance.SceneManager.LoadScreen ("MainMenu");
        }
	}
	
	
	//-------Function Note: Please call these Functions form the scripts only--------
	
	//Functionality call By timer script 
	
	public void levelFailed()
	{
		GameStart=false;
		
		player.rigidbody.isKinematic=true;
	
		Player_2.rigidbody.isKinematic=true;
	
		Car_Control.SetActiveRecursively(false);
		
		GameScreen_Panel.SetActiveRecursively(false);
		
		LevelComplete_Panel.SetActiveRecursively(false);
		
		LevelFailed_Panel.SetActiveRecursively(true);
		
		Timeup_Panel.SetActiveRecursively(false);
		
		Pause_Panel.SetActiveRecursively(false);
		
		GameComplete_Panel.SetActiveRecursively(false);
		
		ParkingCondition=false;
		
		ShowInterstitial();
	}
	
	public void Timeup()
	{
		//Stop the movement of cars
		
		player.rigidbody.isKinematic=true;
	
		Player_2.rigidbody.isKinematic=true;
		
		//panel configure
	
		Car_Control.SetActiveRecursively(false);
		
		GameScreen_Panel.SetActiveRecursively(false);
		
		LevelComplete_Panel.SetActiveRecursively(false);
		
		LevelFailed_Panel.SetActiveRecursively(false);
		
		Timeup_Panel.SetActiveRecursively(true);
		
		Pause_Panel.SetActiveRecursively(false);
		
		GameComplete_Panel.SetActiveRecursively(false);
		
		ParkingCondition=false;
		
		ShowInterstitial();
	
	}
	
	public void LeveComplete()
	{
		GameStart=false;
		
		//calculate the  score of player and give
		int Currenttime = (int)timer.timeLeft;
		
		int Score_int = Currenttime*100+life*500;
		
		Score.text = "Score:"+Score_int;
		
		Score_int = Score_int + PlayerPrefs.GetInt("TotalScore");
		
		PlayerPrefs.SetInt("TotalScore",Score_int);
		
		//stop the movment
		
		player.rigidbody.isKinematic=true;
		
		//panel configure
		
		Car_Control.SetActiveRecursively(false);
		
		GameScreen_Panel.SetActiveRecursively(false);
		
		LevelFailed_Panel.SetActiveRecursively(false);
		
		Timeup_Panel.SetActiveRecursively(false);
		
		Pause_Panel.SetActiveRecursively(false);
		if (levelname == Application.loadedLevelName)
		{
			int LevelCompleted=PlayerPrefs.GetInt("LevelCompleted");
		
			PlayerPrefs.SetInt("LevelCompleted",LevelCompleted+1);
		}
		
		if (Application.loadedLevelName == "Level20")
		{
			LevelComplete_Panel.SetActiveRecursively(false);
		
			GameComplete_Panel.SetActiveRecursively(true);
		}
		
		else
		{
			LevelComplete_Panel.SetActiveRecursively(true);
		
			GameComplete_Panel.SetActiveRecursively(false);
		}
		
		Player_2.rigidbody.isKinematic=true;
		
		ShowInterstitial();
	
	}

	
	public void Pause()
	{
		ShowInterstitial();
		
		Car_Control.SetActiveRecursively(false);
		
		GameScreen_Panel.SetActiveRecursively(false);
		
		LevelComplete_Panel.SetActiveRecursively(false);
		
		LevelFailed_Panel.SetActiveRecursively(false);
		
		Timeup_Panel.SetActiveRecursively(false);
		
		Pause_Panel.SetActiveRecursively(true);
		
		GameComplete_Panel.SetActiveRecursively(false);
		
		Time.timeScale=0;
	}
	
	public void Resume()
	{
		Time.timeScale=1;	
		
		Car_Control.SetActiveRecursively(true);
		
		GameScreen_Panel.SetActiveRecursively(true);
		
		LevelComplete_Panel.SetActiveRecursively(false);
		
		LevelFailed_Panel.SetActiveRecursively(false);
		
		Timeup_Panel.SetActiveRecursively(false);
		
		Pause_Panel.SetActiveRecursively(false);
		
		GameComplete_Panel.SetActiveRecursively(false);
		
		RequestInterstitial();
		
	}
	
	
	//Functionality call By collision event when game start 
	
	public void playerHit()
	{
		life--;
		
		Debug.Log(life);
		
		if(life == 2) 
		{
			
			//by three hits 
			
			life3.GetComponent<UIButton>().isEnabled = false;
			
			life3.GetComponent<TweenScale>().enabled = false;
		}
		
		if(life == 1) 
		{
			//by two hits 
			
			life2.GetComponent<UIButton>().isEnabled = false;
			
			life2.GetComponent<TweenScale>().enabled = false;
		}
		
		if(life <= 0)
		{
			//by Three hits game failed
			
			life1.GetComponent<UIButton>().isEnabled = false;
			
			life1.GetComponent<TweenScale>().enabled = false;
			
			StartCoroutine(Levelfailedpopup());
			
			ParkingCondition=false;
		}
	}
	
	//coroutines 
	
	//To show the collisioneffect sprite and after that for sometime it disable
	
	public IEnumerator collisioneffect()
	{
		
		
			collisionsprite.GetComponent<UISprite>().enabled=true;
			
			yield return new WaitForSeconds(1.5f);
			
			collisionsprite.GetComponent<UISprite>().enabled=false;
		
		
	}
	
	
	// To see The GameFailure Function
	
	IEnumerator Levelfailedpopup()
	{
		yield return new WaitForSeconds(1);
		
		levelFailed();
	}
	

	//The Get Ready Sequence
	
	IEnumerator GetReady()
	{
		//when Start of level 12 we disable the count down timer and enable the tmier insruction window
		//then after 10 sec disable the window and enable the count down
		
		
		if (Application.loadedLevelName =="Level12")
		{
			GetReadyTimer.enabled=false;
	
			TimerInstruction=GameObject.Find("timerIns").GetComponent<UISprite>();
			
			TimerInstruction.enabled=true;
			
			yield return new WaitForSeconds(10);
			TimerInstruction.enabled=false;
			
			GetReadyTimer.enabled=true;
		}
		GetReadyTimer.text="3";

		yield return new WaitForSeconds(1f); 
		
		GetReadyTimer.text="2";

		yield return new WaitForSeconds(1f); 
		
		GetReadyTimer.text="1";

		yield return new WaitForSeconds(1f); 
		
		GetReadyTimer.text="G O !";
	
		yield return new WaitForSeconds(1); 
		
		GameReady_Panel.SetActiveRecursively(false);
		
		Car_Control.SetActiveRecursively(true);
		
		GameScreen_Panel.SetActiveRecursively(true);
		
		GameStart=true;
		
		
		//On Start at level start we start the movment of player
		
		player.rigidbody.isKinematic=false;
		
		ShowInterstitial();
		
		yield return new WaitForSeconds(2);
		
		RequestInterstitial();
		
	}

    //--------------------- admob ads Function  ---------------------
    
    private void RequestBanner()
    {
    	#if UNITY_EDITOR
    	
        string adUnitId = "unused";
   
   		#elif UNITY_ANDROID
   		
    	string adUnitId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    
   		#elif UNITY_IPHONE
    
    	string adUnitId = "YOUR_IOS_BANNER_AD_UNIT_ID";
    
   		#else
    
    	string adUnitId = "unexpected_platform";
    
   		#endif
    
    	// Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        // Register for ad events.
        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;
        // Load a banner ad.
        bannerView.LoadAd(createAdRequest());
    }
    
    private void RequestInterstitial()
    {
        // Create an interstitial.
    
    	#if UNITY_EDITOR
    	
        string adUnitId = "unused";
   
   		#elif UNITY_ANDROID
   		
    	string adUnitId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    
   		#elif UNITY_IPHONE
    
    	string adUnitId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
    
   		#else
    
    	string adUnitId = "unexpected_platform";
    
   		#endif
    
    
        // Destroy the previous interstitial before a new one takes its place.
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId);
        // Register for ad events.
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        interstitial.LoadAd(createAdRequest());
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new System.DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }

    private void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, System.EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
        
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }
    
    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        print("HandleInterstitialClosed event received");
        
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    #endregion
}
