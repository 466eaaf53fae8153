using UnityEngine;

/// <summary>
/// On the parking spot and on each obstacle. While the game runs, the player's car entering the
/// trigger completes the level, and running into it costs a life.
/// </summary>
public class ParkingTrigger : MonoBehaviour {
	
	public static GameObject PlayerCar;
	
	public static GameObject Audio_2;
	
	MasterPlayer masterPlayer;
	
	void Start () 
	{
		masterPlayer = (MasterPlayer)FindObjectOfType(typeof(MasterPlayer));
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (MasterPlayer.GameStart && MasterPlayer.ParkingCondition && other.gameObject == PlayerCar)
		{
			Audio_2.SetActive(true);
			
			masterPlayer.LeveComplete();
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (MasterPlayer.GameStart && MasterPlayer.ParkingCondition && collision.gameObject == PlayerCar)
		{
			masterPlayer.StartCoroutine(masterPlayer.collisioneffect());
			
			masterPlayer.playerHit();
		}
	}
}
