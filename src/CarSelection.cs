/*
 * Runs a car-selection screen: the camera slides along the x axis to one of four fixed slots
 * picked by the shared static carNumber, and the matching car name is saved to PlayerPrefs under
 * "Carname". The same component sits on several buttons, and OnClick branches on the object's name
 * to step carNumber, go back to the main menu, or move on to level select. Start caches the
 * camera's height and depth, applies saved volumes and looks up the scene objects. Every Update
 * then re-applies the button states and eases the camera toward the chosen slot.
 */
using UnityEngine;

public class CarSelection : MonoBehaviour {

    public float smooth;
    public GameObject _Camera;

    /// <summary>
    /// Height and depth are taken from the camera in Start and kept, so only x differs between car
    /// slots.
    /// </summary>
    float posY; 
    float posZ;
    Vector3 newPosition;

    public GameObject Car1Fade;
    GameObject Car2Fade;

    GameObject Car_body;
    GameObject Car_body2;
    GameObject Car_body3;

    GameObject carButton1;
    GameObject carButton2;

    GameObject Per1;
    GameObject Per2;

    public Material Car1;
    public Material Car2;

    /// <summary>
    /// Holds the name read from PlayerPrefs in Start, before that preference is reset; it sets only
    /// the first button states.
    /// </summary>
    public static string player_car;
  
    /// <summary>
    /// Static, so every instance of this component shares one index: clicks on the arrow buttons
    /// change it, and each instance's Update reads it.
    /// </summary>
    public static int carNumber;   
   
   void Start(){

        newPosition = _Camera.transform.position;
        posY = _Camera.transform.position.y;
        posZ = _Camera.transform.position.z;

        MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat("SFXvoulme");
        MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat("Musicvoulme");

        Car_body = GameObject.Find("b1");
        Car_body2 = GameObject.Find("b2");
        Car_body3 = GameObject.Find("b3");

        carButton1 = GameObject.Find ("CarBttn1");
        carButton2 = GameObject.Find ("CarBttn2");

        // The saved name is read first, then both the preference and the index are reset to car1,
        // so the screen opens on the first car.
        player_car = PlayerPrefs.GetString ("Carname");
        PlayerPrefs.SetString("Carname","car1");
        carNumber=1;

        Debug.Log (player_car);

        Car1Fade.SetActive (true);

        // Only car1 and car2 are handled here, and changeStat sets the buttons again from
        // carNumber on the first Update.
        if (player_car == "car1") {

            carButton1.GetComponent<UIButton>().isEnabled = false;
            carButton2.GetComponent<UIButton>().isEnabled = true;
            
        } else if (player_car == "car2") {

            carButton1.GetComponent<UIButton>().isEnabled = true;
            carButton2.GetComponent<UIButton>().isEnabled = false;
           
        } 

    }

    void Update () {

          changeStat ();
    

    }

    void changeStat(){

        Debug.Log (carNumber);

        Vector3 position1 = new Vector3(0, posY, posZ);
        Vector3 position2 = new Vector3(6.9f,posY, posZ);
        Vector3 position3 = new Vector3(13.88f,posY, posZ);
        Vector3 position4 = new Vector3(20.88f,posY, posZ);


        // Slots 1 and 4 are the ends, so the arrow that would move past them is disabled, while
        // middle slots enable both; the slot's name is written to PlayerPrefs every frame.
        if (carNumber == 1) {

            newPosition = position1;

            carButton1.GetComponent<UIButton>().isEnabled = false;
            carButton2.GetComponent<UIButton>().isEnabled = true;
            PlayerPrefs.SetString("Carname", "car1");

        } else if (carNumber == 2) {

            newPosition = position2;

            carButton1.GetComponent<UIButton>().isEnabled = true;
            carButton2.GetComponent<UIButton>().isEnabled = true;
            PlayerPrefs.SetString("Carname", "car2");

        } else if (carNumber == 3) {

            newPosition = position3;

            carButton1.GetComponent<UIButton>().isEnabled = true;
            carButton2.GetComponent<UIButton>().isEnabled = true;
            PlayerPrefs.SetString("Carname", "car3");

        } else if (carNumber == 4) {

            newPosition = position4;

            carButton1.GetComponent<UIButton>().isEnabled = true;
            carButton2.GetComponent<UIButton>().isEnabled = false;
            PlayerPrefs.SetString("Carname", "car4");

        }

		// Each frame the camera covers a fraction smooth*deltaTime of the remaining gap, e.g.
		// smooth 5 at 0.02 s gives 0.1, so it moves 10% of the way and slows as it nears.
		_Camera.transform.position = Vector3.Lerp(_Camera.transform.position, newPosition, smooth * Time.deltaTime);

    }

    void OnClick(){

        switch(gameObject.name) {
			
		case "CarBttn1":
			 { 
                    
                 // Keeps the index from going below the first slot.
                 if (carNumber > 1) {

                        carNumber -= 1;

                 } 

                 MasterAudio.PlaySound ("bttn_Click");

			} break;

		case "CarBttn2":
			{   
                 if (carNumber < 5) {

                         carNumber += 1;


                 }

                 MasterAudio.PlaySound ("bttn_Click");

			}break;

		case "Button_Back":
			{

				MasterAudio.PlaySound ("button");

                SMGameEnvironment.Instance.SceneManager.LoadScreen("MainMenu");

            } break;

		case "Button_Drive":
			{

				MasterAudio.PlaySound ("button");
                SMGameEnvironment.Instance.SceneManager.LoadScreen("LevelSelect");

			}break;
		}

	}




}
