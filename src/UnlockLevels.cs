/*
 * Persistent helper that marks the level after the one currently loaded as unlocked.
 */
using UnityEngine;

public class UnlockLevels : MonoBehaviour {

    
    public static UnlockLevels instance;

    public int LevelNumber;
    // Use this for initialization
    void Start()
    {
        MakeSingleton();
    }

    void MakeSingleton()
    {
        if (instance != null) Destroy(instance.gameObject);
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Reads the number from LevelManager.instance, so that manager must exist. For example, after
    /// level 5 it sets "Level6" to 1, but only if the key is still 0.
    /// </summary>
    public void UnlockNextLevel()
    {
        LevelNumber = LevelManager.instance.LoadedLevelNumber;

        if (PlayerPrefs.GetInt("Level" + (LevelNumber + 1)) == 0)
        {
            PlayerPrefs.SetInt("Level" + (LevelNumber + 1), 1);
            Debug.Log("level: " + PlayerPrefs.GetInt("Level" + (LevelNumber + 1)));
        }
    }

   
    
}
