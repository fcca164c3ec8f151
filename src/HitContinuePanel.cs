/*
 * Sets the continue panel's title from GameHud.failReasonIndex each time it is shown, and keeps
 * the ad button visible only while a video ad is available.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitContinuePanel : MonoBehaviour
{
    readonly string[] titleStrings = { "CRASHED", "Time over", "Busted", "Cargo Dropped"};
    public Text titleLabel;
    public GameObject adsButton;
    void OnEnable()
    {
        titleLabel.text = titleStrings[CustomUnitySingleton<GameHud>.Instance.failReasonIndex];
    }
    void Update()
    {
        if (adsButton.activeSelf != GlobalAdManager.Instance.hasVideo()) 
            adsButton.SetActive(GlobalAdManager.Instance.hasVideo());
    }
}
