using UnityEngine;

public class GameManager
{
    /// <summary>Cars are bought only on a phone.</summary>
    public static bool isMobilePlatform
    {
        get { return Application.isMobilePlatform; }
    }
}
