// Stand-ins for the game's interstitial ad scripts. There is no ad network here: ShowInterstitial
// shows nothing.
using UnityEngine;

public class InterstitialAd<T> : MonoBehaviour where T : InterstitialAd<T>
{
    public static T instance;

    void Awake()
    {
        instance = (T)this;
    }

    public void ShowInterstitial(int placement) { }
}

public class InterstitialAdForPlay : InterstitialAd<InterstitialAdForPlay> { }

public class InterstualAdForLevel : InterstitialAd<InterstualAdForLevel> { }

public class InterstitialAdForNextLevel : InterstitialAd<InterstitialAdForNextLevel> { }
