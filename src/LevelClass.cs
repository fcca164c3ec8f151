/*
 * Runs one level as an ordered chain of parking spots. initialize places the player car at the
 * start point and focuses the first spot. Each call to mUpdate then advances to the next spot once
 * the car is within range, and at the last spot it reports a win.
 */
using UnityEngine;
using EVP;

public class LevelClass : MonoBehaviour
{
	/// <summary>
	/// Arrival radius, in world units, around the current spot.
	/// </summary>
	private const float MAX_DISTANCE_CHECK = 20f;
	public GameObject mapObject;
	public float[] timeLevel;
	public GameObject startPoint;

	public ParkingSpot[] parkingSpotArray;
	internal int currentSpotIndex;
	internal bool isParking;
	private float winTimer;

	public GameHud game
	{
		get{return GameHud.Instance;}
	}

	//*************************************************************************************************
	public void initialize()
	{
		// currentSpot reads the array at this index, so the index must be reset before use. Only
		// spot 0 gets focus.
		currentSpotIndex = 0;
		for (int i = 0; i < parkingSpotArray.Length; i++) 
			parkingSpotArray [i].setFocus (i == 0);

		Transform target = startPoint.transform;
		PlayerCar.Instance.transform.position = target.position;
		PlayerCar.Instance.transform.eulerAngles = target.eulerAngles;
		PlayerCar.Instance.GetComponent<AeroplaneController>().m_DragIncreaseFactor = .0008f;

 

		PlayerCar.Instance.animBool = false;
		PlayerCar.Instance.animRewind();



	}


	//*************************************************************************************************
	private void OnDisable(){
	}

	public void mUpdate()
	{
		float dist = Vector3.Distance (PlayerCar.Instance.transform.position, currentSpot.transform.position);
		if (dist < MAX_DISTANCE_CHECK) {
			// At the final index the level is won instead of advancing, so the index never runs
			// past the array. With three spots, reaching index 2 calls winGame.
			if (currentSpotIndex == parkingSpotArray.Length - 1) {
				game.winGame ();
			} else {
				goNextSpot ();
				game.hitCheckPoint ();
				PlayerCar.Instance.GetComponent<RigidbodyPause> ().GetTransform ();
			}
		}
	}

	public void goNextSpot()
	{
		GameObject spotObject = currentSpot.gameObject;
		// The old spot is deactivated only in the tween callback, after its tween finishes.
		Utils.playTween(spotObject,false,(a)=>{
			spotObject.SetActive(false);
		},true);
		currentSpotIndex++;
		currentSpot.setFocus(true);

	}

	public ParkingSpot currentSpot
	{
		get{return parkingSpotArray[currentSpotIndex];}
	}
}
