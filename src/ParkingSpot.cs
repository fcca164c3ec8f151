using UnityEngine;

public class ParkingSpot : MonoBehaviour
{
    public enum ParkingSpotType
    {
        CheckPoint,
        ParkingPlace
    }

    public ParkingSpotType type;

    /// <summary>Shows the spot the car heads for and hides the others.</summary>
    public void setFocus(bool focus)
    {
        gameObject.SetActive(focus);
    }
}
