/*
 * Picks among cars with IMGUI buttons. Start leaves only the first car active. "ChangeCar" cycles
 * to the next car, wrapping from the last back to the first, and "Go to City" loads the MafiaCity
 * scene.
 */
using UnityEngine;

public class NextCar : MonoBehaviour
{
    public GameObject[] cars;
    int i;
    void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 70, 200, 50), "ChangeCar"))
        {
            SelectNext();
        }
        if (GUI.Button(new Rect(100, 70, 200, 50), "Go to City"))
        {
            clickStart();
        }
    }


    // Use this for initialization
    void Start()
    {

        // Needs at least one car, since cars[0] is activated afterwards and i is reset to 0 to
        // match.
        i = 0;
        while (i <= cars.Length - 1)
        {
            cars[i].gameObject.SetActive(false);
            i++;
        }
        cars[0].gameObject.SetActive(true);
        i = 0;

        

    }

    // Update is called once per frame
    void Update()
    {

    }

    void SelectNext()
    {

        cars[i].gameObject.SetActive(false);

        // Wraps to index 0 after the last car.
        if (i == cars.Length - 1)
        {

            i = 0;
        }
        else
        {
            i++;
        }

        cars[i].gameObject.SetActive(true);
    }
    public void clickStart()
    {
        TransitionManager.Instance.navigateToScene("MafiaCity");
    }
}
