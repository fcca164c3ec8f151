/*
 * Plays the logo's intro tween once at start and loads GameScene when the tween completes.
 */
using UnityEngine;

public class Preloader1 : MonoBehaviour
{
    public GameObject logo;

    // Use this for initialization
    void Start()
    {
        Utils.playTween(logo, true, (a) =>
            { 
                TransitionManager.Instance.navigateToScene("GameScene");
            }
            , true, -1f);
    }
}
