/*
 * Hides the countdown object each time the parking bar is enabled.
 */
using UnityEngine;

public class ParkingBar : MonoBehaviour
{
    public GameObject countDownObject;
	public UIProgressBar progressBar;
	public UILabel timerLabel;


	void OnEnable()
	{

        countDownObject.SetActive(false);
	}

}
