using UnityEngine;
using UnityEngine.UI;

public class ImageArray : MonoBehaviour
{
    public Sprite[] sprites;
    int currentIndex;

    /// <summary>Shows that sprite of the array on this object's Image.</summary>
    public int index
    {
        get { return currentIndex; }
        set
        {
            currentIndex = value;
            GetComponent<Image>().sprite = sprites[value];
        }
    }
}
