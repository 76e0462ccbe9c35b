using UnityEngine;

/// <summary>
/// The click sound, played through its AudioSource; one copy survives scene loads, like the music.
/// </summary>
public class ButtonSound : MonoBehaviour
{
    public static ButtonSound Instance
    {
        get
        {
            return instance;
        }
    }
    private static ButtonSound instance = null;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Polls the preference every frame, as the music does, so the sound toggle takes effect at once.
    /// </summary>
    void Update()
    {
        GetComponent<AudioSource>().mute = PlayerPrefs.GetInt("isMuted") == 1;
    }
}
