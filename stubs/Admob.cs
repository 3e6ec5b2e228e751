// Stand-in for the AdMob plugin, an ad service that is not rebuilt here: it keeps the ids and
// prints each banner and interstitial it is asked for. No network.
using System;

namespace GoogleMobileAds.Api
{
}

namespace admob
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize { name = "Banner" };
        public static readonly AdSize SmartBanner = new AdSize { name = "SmartBanner" };
        string name;

        public override string ToString()
        {
            return name;
        }
    }

    public class Admob
    {
        static Admob instance;
        string bannerId, interstitialId;
        bool interstitialReady;

        public static Admob Instance()
        {
            return instance ??= new Admob();
        }

        public void initAdmob(string bannerId, string interstitialId)
        {
            this.bannerId = bannerId;
            this.interstitialId = interstitialId;
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string name)
        {
            Console.WriteLine("Banner " + size + " at position " + position + ": " + bannerId);
        }

        public void loadInterstitial()
        {
            // Marks the interstitial ready at once, while the real plugin fetches it over the
            // network, so readiness only comes later.
            interstitialReady = true;
            Console.WriteLine("Interstitial loaded: " + interstitialId);
        }

        public bool isInterstitialReady()
        {
            return interstitialReady;
        }

        public void showInterstitial()
        {
            interstitialReady = false;
            Console.WriteLine("Interstitial shown: " + interstitialId);
        }
    }
}
