/*
 * Sets up a level-select button with its two-digit number, its locked or free visuals, its star
 * toggles and its click handler. It also shows the unlock button only while a video ad is
 * available.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelButton : MonoBehaviour
{
	public Text title;
	public GameObject[] locked;
	public GameObject[] free;
	public UIDynamicTable stars;
    public GameObject unlockButton;

    public void setButton(int index, bool isFree, int starsNumber, Action<int> clickAction)
	{
        updateButton(index, isFree, starsNumber);
		// Old listeners are removed because LevelSelect calls setButton again each time a pack
		// opens; the lambda captures index, so the handler receives this button's level.
		GetComponent<Button>().onClick.RemoveAllListeners();
		GetComponent<Button>().onClick.AddListener(() => clickAction(index));
		
	}
    public void updateButton(int index, bool isFree, int starsNumber)
    {
        // Index 0 shows as "01".
        title.text = (index + 1).ToString("00");
        Utils.SetActive(locked, !isFree);
        if(!isFree) title.gameObject.SetActive(false);
        Utils.SetActive(free, isFree);
        if (isFree) title.gameObject.SetActive(true);
        // The first starsNumber toggles are switched on and the rest are switched off.
        for (int i = 0; i < stars.elementsList.Count; i++)
        {
            stars.elementsList[i].GetComponent<CustomToggleElements>().value = i < starsNumber;
        }
    }
    void Update()
    {
        if (GlobalAdManager.Instance.hasVideo() != unlockButton.activeSelf) unlockButton.SetActive(GlobalAdManager.Instance.hasVideo());
    }
}
