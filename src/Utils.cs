using System;
using UnityEngine;

public class Utils
{
    public static void SetActive(GameObject[] objects, bool active)
    {
        foreach (GameObject obj in objects)
            obj.SetActive(active);
    }

    /// <summary>Shows obj at full scale.</summary>
    public static void setVisible(GameObject obj)
    {
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
    }

    /// <summary>
    /// There is no tween kit, so a tween ends at once: forward shows obj at full scale, then
    /// onFinished gets obj. Hiding is left to onFinished, as the callers do.
    /// </summary>
    public static void playTween(GameObject obj, bool forward, Action<GameObject> onFinished, bool resetTween, float duration = -1f)
    {
        if (forward)
            setVisible(obj);
        if (onFinished != null)
            onFinished(obj);
    }

    public static void setActiveTween(GameObject obj, bool active, bool resetTween)
    {
        playTween(obj, active, active ? null : (Action<GameObject>)(a => a.SetActive(false)), resetTween);
    }

    /// <summary>Tweens only on a change, so it may run every frame.</summary>
    public static void setVisibleTween(GameObject obj, bool visible)
    {
        if (obj.activeSelf != visible)
            setActiveTween(obj, visible, true);
    }

    public static void setEulerZ(Transform target, float z)
    {
        target.eulerAngles = new Vector3(target.eulerAngles.x, target.eulerAngles.y, z);
    }

    public static void setLocalPositionX(Transform target, float x)
    {
        target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z);
    }

    public static void setLocalPositionY(Transform target, float y)
    {
        target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z);
    }
}
