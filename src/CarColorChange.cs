/*
 * Makes this object's material flash between pink and yellow: two repeating invokes each fire
 * every second, with the yellow one offset by half a second.
 */
using UnityEngine;

public class CarColorChange : MonoBehaviour {

	// Use this for initialization
	void Start () {
        InvokeRepeating("Pink", 0, 1);
        InvokeRepeating("Yellow", 0.5f, 1.0f);
	}
    public void Pink()
    {

        GetComponent<Renderer>().material.color = new Color32(240, 20, 200, 255);
    }
    public void Yellow()
    {
        GetComponent<Renderer>().material.color = Color.yellow;
    }
}
