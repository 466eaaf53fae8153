using UnityEngine;

/// <summary>
/// Counts the level's time down while the game runs. At 0 it calls the MasterPlayer's Timeup, which
/// clears ParkingCondition, so that happens once.
/// </summary>
public class timer : MonoBehaviour {
	
	public static float timeLeft;
	
	//seconds given for the level, set in the scene
	public float LevelTime;
	
	MasterPlayer masterPlayer;
	
	void Start () 
	{
		timeLeft=LevelTime;
		
		masterPlayer = (MasterPlayer)FindObjectOfType(typeof(MasterPlayer));
	}
	
	void Update () 
	{
		// Scaled time, so a paused game loses none.
		if (MasterPlayer.GameStart && MasterPlayer.ParkingCondition)
		{
			timeLeft-=Time.deltaTime;
			
			if (timeLeft<=0)
			{
				timeLeft=0;
				
				masterPlayer.Timeup();
			}
		}
	}
}
