/*
 * Fills the level-complete panel each time it is enabled: the mission number, the target and
 * achieved times, a star row tweened in up to the earned count, and a continue button shown only
 * when the level is not the last.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompletePanel : MonoBehaviour {
	public Text levelLabel;
	public GameObject[] tweenStars;
	public Text timeMissionLabel;
	public Text timeTargetLabel;

	public GameObject continueButton;

  

	//********************************************************************************************************************************
	private void OnEnable()
	{
		// Nothing is filled when the HUD has no level loaded.
		if (GameHud.Instance.currentLevel == null)
			return;

		levelLabel.text = "Mission "+(DataManager.Instance.currentLevel+1);
		timeTargetLabel.text = "Target Time " + UtilParking.FormatSeconds (GameHud.Instance.currentLevel.timeLevel [0]);
		timeMissionLabel.text =  "Mission Time " + UtilParking.FormatSeconds (GameHud.Instance.levelTime);

		for (int i = 0; i < tweenStars.Length; i++) {
			// Each star's scale is reset before its tween is set. Star indices below finalStars
			// are passed as active, so with 2 stars earned, stars 0 and 1 get true.
			tweenStars[i].transform.localScale = Vector3.zero;
			Utils.setActiveTween (tweenStars [i], i < GameHud.Instance.finalStars, true);
		}


		continueButton.SetActive (!DataManager.Instance.isLastLevel);

	}
}
