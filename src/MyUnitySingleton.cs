/*
 * Keeps one music player alive across scene loads. Each frame it mutes or unmutes its AudioSource
 * to match the "isMusicMuted" pref.
 */
using UnityEngine;

public class MyUnitySingleton : MonoBehaviour
{

    
	

    public static MyUnitySingleton Instance
    {
        get
        {
            return instance;
        }
    }
    private static MyUnitySingleton instance = null;

    void Awake()
    {
        // Unlike the other singletons here, the first copy wins and later copies destroy
        // themselves.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("isMusicMuted") == 1)
        {
            GetComponent<AudioSource>().mute = true;
        }
        else
        {
            GetComponent<AudioSource>().mute = false;
        }
    }
}
