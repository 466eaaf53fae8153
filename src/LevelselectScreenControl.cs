/*
 * Drives a level-select screen whose levels are split across two tabbed panels. Start applies the
 * saved volumes, finds the two tab buttons by name and opens the first panel. OnClick, keyed on
 * the hosting object's name, either switches tabs or leaves for the vehicle-select scene.
 */
using UnityEngine;

public class LevelselectScreenControl : MonoBehaviour {
	
	public GameObject First10levelPanel;
	
	public GameObject Second10levelPanel;
	
	GameObject LevelMainButton1;
	
	GameObject LevelMainButton2;
	
	void Start () 
	{	
		//Mastervolume
		
		MasterAudio.MasterVolumeLevel=PlayerPrefs.GetFloat("SFXvoulme");
		// Both volumes come from PlayerPrefs, and keys that were never saved read as 0.
		MasterAudio.PlaylistMasterVolume=PlayerPrefs.GetFloat("Musicvoulme");
	
		//Assigning buttons
		
		LevelMainButton1= GameObject.Find("Frist10Level_Bttn");
		
		LevelMainButton2= GameObject.Find("Second10Level_Bttn");
		
		//set the flag of buttons
		
		LevelMainButton1.GetComponent<UIButton>().isEnabled=false;
		
		// The open tab's button is disabled and the other is enabled, so only the hidden tab can
		// be clicked. The two tab cases in OnClick keep the same pairing.
		LevelMainButton2.GetComponent<UIButton>().isEnabled=true;
		
		//set the panel active false  if nessacery
		
		First10levelPanel.SetActiveRecursively(true);
		
		Second10levelPanel.SetActiveRecursively(false);
	}
	
	void OnClick()
	{
		switch (gameObject.name)
		{
		case "Back_Bttn":
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadScreen("VehicleSelect");
			break;
		
		case "Drive_Bttn" :
		
			MasterAudio.PlaySound ("button");
			// Unlike Back, this loads the same scene directly through Application.LoadLevel
			// instead of the scene manager.
			Application.LoadLevel ("VehicleSelect");
			break;
		
		case  "Frist10Level_Bttn" :
			MasterAudio.PlaySound ("bttn_Click");
			LevelMainButton1.GetComponent<UIButton>().isEnabled=false;
			LevelMainButton2.GetComponent<UIButton>().isEnabled=true;
			First10levelPanel.SetActiveRecursively(true);
			Second10levelPanel.SetActiveRecursively(false);
			break;
		
		case "Second10Level_Bttn" :
			MasterAudio.PlaySound ("bttn_Click");
			LevelMainButton1.GetComponent<UIButton>().isEnabled=true;
			LevelMainButton2.GetComponent<UIButton>().isEnabled=false;
			First10levelPanel.SetActiveRecursively(false);
			Second10levelPanel.SetActiveRecursively(true);
			break;
		}
	}
}
