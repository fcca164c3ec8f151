/*
 * Rewrites the label every frame from the persisted diamond count, so any change shows up without
 * notification.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyPanel : MonoBehaviour {
	public Text coinsLabel;

	//****************************************************************
	private void Update()
	{
		coinsLabel.text =  DataManager.Instance.persistentObject.diamonds.ToString();
	}
}
