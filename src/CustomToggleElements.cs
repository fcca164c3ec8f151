using UnityEngine;

public class CustomToggleElements : MonoBehaviour
{
    public GameObject[] onObjects;
    public GameObject[] offObjects;
    bool isOn;

    /// <summary>Shows the "on" objects when set, else the "off" ones.</summary>
    public bool value
    {
        get { return isOn; }
        set
        {
            isOn = value;
            Utils.SetActive(onObjects, value);
            Utils.SetActive(offObjects, !value);
        }
    }
}
