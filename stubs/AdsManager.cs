// Stand-in for the game's ad services manager (not an ad SDK): an interstitial goes to the Unity
// Ads stand-in, which only counts it.
using UnityEngine.Advertisements;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void showUnityApplovinAdmob()
    {
        Advertisement.Show("interstitial");
    }
}
