// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad network is reached, an
// ad shown is only counted.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>Stand-in only: how many ads were shown.</summary>
        public static int shown;

        public static void Show(string placementId)
        {
            shown++;
        }
    }
}
