/*
 * Loads the named scene through SceneManager, using one shared static instance.
 */
using UnityEngine.SceneManagement;

public class TransitionManager
{
    public static readonly TransitionManager Instance = new TransitionManager();

    public void navigateToScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
