using UnityEngine;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

/// <summary>
/// Shows the name and speed of the car on the current page of the HorizontalScrollSnap.
/// </summary>
public class carTitleAndspeed : MonoBehaviour {
    
    [SerializeField]
    private Text txtcarTitle;
    [SerializeField]
    private Text txtCarSPeed;

    public static carTitleAndspeed instance;
    // Use this for initialization
    void Start()
    {
        instance = this;
    }
    /// <summary>
    /// Maps pages 0 to 3 to White/80, Red/100, Green/120 and Blue/140. For any other page index the
    /// texts stay as they were.
    /// </summary>
    public void carTitleSndSpeedChange()
    {
        if (HorizontalScrollSnap.instance._currentScreen == 0)
        {
            txtcarTitle.text = "White";
            txtCarSPeed.text = "Speed : 80";
        }
        else if (HorizontalScrollSnap.instance._currentScreen == 1)
        {
            txtcarTitle.text = "Red";
            txtCarSPeed.text = "Speed : 100";
        }

        else if (HorizontalScrollSnap.instance._currentScreen == 2)
        {
            txtcarTitle.text = "Green";
            txtCarSPeed.text = "Speed : 120";
        }

        else if (HorizontalScrollSnap.instance._currentScreen == 3)
        {
            txtcarTitle.text = "Blue";
            txtCarSPeed.text = "Speed : 140";
        }
    }
}
