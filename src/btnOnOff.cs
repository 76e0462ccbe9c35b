/*
 * Swaps a pair of buttons so that hiding one shows the other.
 */
using UnityEngine;

public class btnOnOff : MonoBehaviour {

    public static btnOnOff instance;
    [SerializeField]
    GameObject leftBtn;
    [SerializeField]
    GameObject rightBtn;

	// Use this for initialization
	void Start () {
        instance = this;
	}
	
    public void leftOff()
    {
        rightBtn.SetActive(true);
        leftBtn.SetActive(false);
    }

    public void rightOff()
    {
        leftBtn.SetActive(true);
        rightBtn.SetActive(false);
    }


}
