using UnityEngine;

/// <summary>
/// Sits on each canvas and raises UIResize when the screen size changes, so the menus lay
/// themselves out again.
/// </summary>
public class UIResizer : MonoBehaviour
{
    public delegate void Resize();
    public static event Resize UIResize;
    private int width;
    private int height;

    private void Start()
    {
        width = Screen.width;
        height = Screen.height;
    }

    private void Update()
    {
        if (Screen.width != width || Screen.height != height)
        {
            width = Screen.width;
            height = Screen.height;
            if (UIResize != null)
            {
                UIResize();
            }
        }
    }
}
