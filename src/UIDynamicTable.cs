using System.Collections.Generic;
using UnityEngine;

public class UIDynamicTable : MonoBehaviour
{
    /// <summary>The table's rows, in the scene's order.</summary>
    public List<GameObject> elementsList = new List<GameObject>();
}
