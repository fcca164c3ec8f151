/*
 * Draws a minimap that turns with the player's car. Each frame the map sprite is rotated by the
 * car's yaw and shifted by the car's scaled world position. The marker for the level's current
 * spot is then placed relative to the car. The marker image depends on whether the spot is a
 * checkpoint or a parking place, and getCoordIcon keeps it within limitIcons of the centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class MinimapPanel : MonoBehaviour
{
	public Transform forwardPanel;
    public Transform borderSprite;
    public Transform mapSprite;
	public Transform[] icons;
	public GameObject policeIconPrefab;
    public float ratioPan;
    public Vector2 offsetPan;
    public float offsetIcons = 10f;

    Dictionary<Transform, GameObject> policeIcons = new Dictionary<Transform, GameObject>();
    UIWidget widget;
    float limitIcons;
    Transform centerTransform;
    Vector2 centerAngle;

	// Use this for initialization
	void Start()
	{
        widget = GetComponent<UIWidget>();
        // Half the widget width minus offsetIcons: with width 200 and the default 10, markers stay
        // within 90 units of the centre. It is computed once in Start.
        limitIcons = widget.localSize.x / 2f - offsetIcons;
	}
	/// <summary>
	/// Destroys the police icons left from a previous enable and starts with an empty dictionary.
	/// </summary>
	void OnEnable()
	{
        foreach (var item in policeIcons.Values)
        {
            Destroy(item);
        }
        policeIcons = new Dictionary<Transform, GameObject>();
	}
    // Update is called once per frame
    void Update()
    {
        centerTransform = CustomUnitySingleton<PlayerCar>.Instance.transform;
        // Holds the cosine and sine of the car's yaw, used by the rotations below.
        centerAngle = new Vector2(Mathf.Cos(centerTransform.eulerAngles.y * Mathf.Deg2Rad), Mathf.Sin(centerTransform.eulerAngles.y * Mathf.Deg2Rad));
        // World x and z map to minimap x and y through ratioPan and offsetPan. The result is then
        // rotated by the yaw as (x·cos − y·sin, x·sin + y·cos).
        Vector2 offsetMap = new Vector2(centerTransform.position.x * ratioPan + offsetPan.x, centerTransform.position.z * ratioPan + offsetPan.y);
        Utils.setEulerZ(mapSprite, centerTransform.eulerAngles.y);
        Utils.setLocalPositionX(mapSprite, offsetMap.x * centerAngle.x - offsetMap.y * centerAngle.y);
        Utils.setLocalPositionY(mapSprite, offsetMap.x * centerAngle.y + offsetMap.y * centerAngle.x);

        if (borderSprite != null)
        {
            Utils.setEulerZ(borderSprite, centerTransform.eulerAngles.y);
        }


        // Spot types other than these two leave both icons as they were, though both are still
        // repositioned below.
        switch (CustomUnitySingleton<GameHud>.Instance.currentLevel.currentSpot.type)
        {
            case ParkingSpot.ParkingSpotType.CheckPoint:
                icons[0].gameObject.SetActive(false);
                icons[1].gameObject.SetActive(true);
                break;
            case ParkingSpot.ParkingSpotType.ParkingPlace:
                icons[0].gameObject.SetActive(true);
                icons[1].gameObject.SetActive(false);
                break;
        }
        icons[0].transform.localPosition = getCoordIcon(CustomUnitySingleton<GameHud>.Instance.currentLevel.currentSpot.transform.position);
        icons[1].transform.localPosition = getCoordIcon(CustomUnitySingleton<GameHud>.Instance.currentLevel.currentSpot.transform.position);
     }

    /// <summary>
    /// Takes car minus target, scales it by ratioPan and rotates it by the yaw. It then clamps the
    /// length to limitIcons and keeps the direction: a rotated offset of (0, 150) with limitIcons
    /// 90 becomes (0, 90).
    /// </summary>
    Vector3 getCoordIcon(Vector3 objectPos)
    {
        Vector2 deltaPos = new Vector2((centerTransform.position.x - objectPos.x) * ratioPan, (centerTransform.position.z - objectPos.z) * ratioPan);
        Vector2 iconPos = new Vector2(deltaPos.x * centerAngle.x - deltaPos.y * centerAngle.y, deltaPos.x * centerAngle.y + deltaPos.y * centerAngle.x);
        float mag = Mathf.Clamp(iconPos.magnitude, 0, limitIcons);
        float angle = Mathf.Atan2(iconPos.y, iconPos.x);
        return new Vector3(mag * Mathf.Cos(angle), mag * Mathf.Sin(angle));
    }
}
