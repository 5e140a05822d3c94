// Stand-in for the Tapdaq ad service: shows no ad, prints what it was asked.
using UnityEngine;

namespace Tapdaq
{
    public enum TDBannerPosition { Top }

    public static class AdManager
    {
        public static void Init() {
            Debug.Log("Ads: initialised");
        }

        public static void ShowBanner(TDBannerPosition position) {
            Debug.Log("Ads: banner asked for at " + position);
        }

        public static void HideBanner() {
            Debug.Log("Ads: banner hidden");
        }
    }
}
