/*
 * Keeps a single ad controller alive across scene loads. On start, it initializes the Admob plugin
 * with the two inspector IDs and shows a banner at the top. Static helpers show an interstitial
 * when one is ready and otherwise only request one. The file also declares int constants for
 * gender and banner placement.
 */
using UnityEngine;
using System;
using admob;



public class AdManager : MonoBehaviour
{

    // singleton
    private static AdManager _Instance;

    public string InitAdID;
    public string BannerAdID;

    Admob Ad;




    void Awake()
    {

        // singleton
        if (!_Instance)
            _Instance = this;
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    } // Awake


    void Start()
    {
        //for banner ads
        initAdmob();
        // Start shows a top smart banner, while ShowBanner puts a standard banner at the bottom;
        // both use the name "defaultBanner".
        Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");

    }



    public void initAdmob()
    {
        Ad = Admob.Instance();
        // BannerAdID is passed first and InitAdID second.
        Ad.initAdmob(BannerAdID, InitAdID);

    }


    public static void ShowInitAd()
    {
        // When nothing is ready, the call only starts a load, so the ad appears on a later call.
        if (Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();
        }
        else
        {
            Admob.Instance().loadInterstitial();
        }
    }

    public void ShowBanner()
    {

        Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");

    }


    public static void LoadAd()
    {
        Admob.Instance().loadInterstitial();

    }



} // class AdManager




























namespace admob
{
    public class AdmobGender
    {

        public static readonly int MALE = 1;
        public static readonly int FEMAIL = 2;
    }


    public class AdPosition
    {
        public static readonly int TOP_LEFT = 1;
        public static readonly int TOP_CENTER = 2;
        public static readonly int TOP_RIGHT = 3;
        public static readonly int MIDDLE_LEFT = 4;
        public static readonly int MIDDLE_CENTER = 5;
        public static readonly int MIDDLE_RIGHT = 6;
        public static readonly int BOTTOM_LEFT = 7;
        public static readonly int BOTTOM_CENTER = 8;
        public static readonly int BOTTOM_RIGHT = 9;
        /// <summary>
        /// ABSOLUTE has no initializer, so its value is 0.
        /// </summary>
        public static readonly int ABSOLUTE;
    }


}


public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}
