using UnityEngine;

/// <summary>One of the player car's bodies; PlayerCar shows the chosen one.</summary>
public class CarSkinElement : MonoBehaviour
{
}
