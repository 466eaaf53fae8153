/*
 * Gates a level-select grid by saved progress and starts the chosen level. Start locks every
 * button in Levels, then unlocks the first PlayerPrefs "LevelCompleted" + 1 of them, so the stored
 * count of finished levels sets how far the player may go. OnClick reads the name of the object
 * the component sits on. For names Level1 to Level20 it plays the "button" sound and asks the
 * shared scene manager to load the scene of that same name.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour {
	
	public static int LevelCompleted;//set the max level according to max level of current project
	
	/// <summary>
	/// Ordered level buttons: element i is unlocked once i levels are complete, so the array order
	/// must follow the level order. Each element needs a UIButton.
	/// </summary>
	public GameObject[] Levels;
	
	SMSceneManager sceneManager;
	
	SMILevelProgress levelProgress;
	
	string levelname;

	void Start () {
		
		levelname="Level";
		
		//Deactivate all the levels button
		for (int i =0 ; i <Levels.Length; i++)
		{
			// Locking everything first leaves the second loop as the only thing that decides which
			// buttons end up usable.
			Levels[i].GetComponent<UIButton> ().isEnabled=false;
		}
		
		
		Debug.Log(PlayerPrefs.GetInt("LevelCompleted"));
		
		/* Note: first lavel always unlock so we dont need to add if else conditions for that*/
		
		//Enable and unlock the button which you want according to PlayerPrefs.GetInt ("LevelCompleted")
		for (int i =0 ; i <=PlayerPrefs.GetInt ("LevelCompleted") && i <Levels.Length; i++)
		{
			// The bound i <= stored value unlocks one more button than the levels finished, so a
			// stored 3 enables indices 0 to 3. An absent key reads as 0, which still unlocks index
			// 0. A value beyond the array, such as 25 with 20 buttons, stops at the last button
			// because of the Length check.
			Levels[i].GetComponent<UIButton> ().isEnabled=true;
		}
		
				
	}
	
	//--------------------- Button click functionality ---------------------
	
	void OnClick()
	{
		// Each case label is also the scene name passed to LoadLevel, so object names and scene
		// names must match exactly. Any other name falls through and does nothing.
		switch (gameObject.name) 
		{
		
		case "Level1" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level1");
			break;
			
		case "Level2" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level2");
			break;
			
		case "Level3" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level3");
			break;
			
		case "Level4" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level4");
			break;
			
		case "Level5" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level5");
			break;
			
		case "Level6" :
		
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level6");
			break;
			
		case "Level7" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level7");
			break;
			
		case "Level8" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level8");
			break;
			
		case "Level9" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level9");
			break;
			
		case "Level10" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level10");
			break;
			
		case "Level11" :
			
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level11");
			break;
			
		case "Level12" :
			
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level12");
			break;
			
		case "Level13" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level13");
			break;
			
		case "Level14" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level14");
			break;
		case "Level15" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level15");
			break;
		case "Level16" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level16");
			break;
		case "Level17" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level17");
			break;
		case "Level18" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level18");
			break;	
		case "Level19" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level19");
			break;
		case "Level20" :
			MasterAudio.PlaySound ("button");
			SMGameEnvironment.Instance.SceneManager.LoadLevel ("Level20");
			break;
		}
	}
}
