// Stand-in for the NGUI kit: a widget with its size, a label and a progress bar, nothing drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width;
    public int height;

    public Vector2 localSize { get { return new Vector2(width, height); } }
}

public class UILabel : UIWidget
{
}

public class UIProgressBar : MonoBehaviour
{
}
