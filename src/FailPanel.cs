/*
 * Fills the fail panel on enable with the target time, a failure title and the one-based level
 * number.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailPanel : MonoBehaviour {
	public Text timeTargetLabel;
	public Text titleLabel;
	public Text levelLabel;

	/// <summary>
	/// The array is indexed by GameHud.failReasonIndex, so that value must stay between 0 and 3.
	/// </summary>
	private readonly string[] titleStrings = new string[] { "You crashed!", "Time over!", "Busted!", "Cargo Dropped!" };

	//****************************************************************

	private void OnEnable()
	{
		timeTargetLabel.text = "Target Time " + UtilParking.FormatSeconds (GameHud.Instance.currentLevel.timeLevel [0]);
		titleLabel.text = titleStrings [GameHud.Instance.failReasonIndex];
		levelLabel.text = "Level: " + (DataManager.Instance.currentLevel+1);
	}
}
