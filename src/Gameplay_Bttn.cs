/*
 * Handles the in-game buttons: one component goes on each button, and OnClick picks the action
 * from the GameObject's name. Start applies the saved sound and music volumes and finds the
 * scene's MasterPlayer, which the pause and resume buttons call. Every other button plays a click
 * and then either loads a named screen, reloads the current level by its name, or loads the next
 * level through SMGameEnvironment's scene manager.
 */
using UnityEngine;

public class Gameplay_Bttn : MonoBehaviour {
	
	private MasterPlayer masterPlayer;

	void  Start (){

		MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat("SFXvoulme");


		MasterAudio.PlaylistMasterVolume =PlayerPrefs.GetFloat("Musicvoulme");
		
		// FindObjectOfType returns null when the scene has no MasterPlayer, and the pause and
		// resume buttons call it directly.
		masterPlayer = (MasterPlayer)FindObjectOfType(typeof(MasterPlayer));
		
	}
	
	void  OnClick (){
		switch(gameObject.name) {

		case "Pause_Bttn":
			{
				MasterAudio.PlaySound ("button");

				masterPlayer.Pause();

			} break;

		case"P_Level_bttn":
		{
				// Unity keeps the time scale across scene loads, so it is set back to 1 before
				// leaving the pause menu; otherwise the loaded screen would run at the paused
				// scale.
				Time.timeScale =1;

				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadScreen("LevelSelect");

            }break;

		case "P_Menu_bttn":
		{
				Time.timeScale =1;

				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadScreen("MainMenu");

            }break;

		case "P_Resume_bttn":
		{
				MasterAudio.PlaySound ("button");

				masterPlayer.Resume();

			}break;

		// The TU, LF, LC and GC sets repeat the same actions under different prefixes: level
		// select, main menu, retry, and next level for LC.
		case "TU_Level_bttn":
		{
				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadScreen("LevelSelect");

            }break;

		case "TU_Menu_bttn":
		{						
				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadScreen("MainMenu");

            }break;

		case "TU_Retry_bttn":
		{
				MasterAudio.PlaySound ("button");

                // Retry reloads the open scene by passing its own name back to the scene manager.
                SMGameEnvironment.Instance.SceneManager.LoadLevel(Application.loadedLevelName);

            }break;

			case "LF_Level_bttn":
			{
				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadScreen("LevelSelect");

            }break;
			
			case "LF_Menu_bttn":
			{
				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadScreen("MainMenu");

            }break;
			
			case "LF_Retry_bttn":
			{
				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadLevel(Application.loadedLevelName);

            }break;

			case "LC_Menu_bttn":
			{						
				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadScreen("MainMenu");

            }break;

			case "LC_Next_bttn":
			{
				MasterAudio.PlaySound ("button");

                // Which level comes next is decided by the scene manager, not here.
                SMGameEnvironment.Instance.SceneManager.LoadNextLevel();

            }break;

			case "LC_Retry_bttn":
			{
				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadLevel(Application.loadedLevelName);

            }break;

			case "GC_Level_bttn":
			{
				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadScreen("LevelSelect");

            }break;
			case "GC_Menu_bttn":
			{						
				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadScreen("MainMenu");

            }break;
			
			case "GC_Retry_bttn":
			{
				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadLevel(Application.loadedLevelName);

            }break;

		}
	}
}
