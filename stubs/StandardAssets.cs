// Stand-in for the standard assets: the cross-platform input axes, and the aeroplane controller's
// drag factor (no flight model runs here).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static float GetAxis(string name)
        {
            float value;
            axes.TryGetValue(name, out value);
            return value;
        }
    }
}

public class AeroplaneController : MonoBehaviour
{
    public float m_DragIncreaseFactor;
}
