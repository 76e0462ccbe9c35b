/*
 * Returns to the menu scene on Escape or through the menu button, which also plays the shared
 * button sound.
 */
using UnityEngine;

public class levelSceenController : MonoBehaviour {

	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("menu");
        }
    }
    public void menu()
    {
        ButtonSound.Instance.GetComponent<AudioSource>().Play();
        Application.LoadLevel("menu");
    }
}
