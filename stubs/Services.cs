// Plain stand-ins for the outside services that the scripts message: the ad service (on the object tagged
// "ishtehaar"), the billing service (on "PurchaseHandler"), which answers unpaid, and the analytics receiver
// (on the main camera). Each prints a line per call.
using UnityEngine;

public class AdService : MonoBehaviour
{
    public bool banner, nativeAd;
    public void showAdmobBanner() { banner = true; print("ads: banner shown"); }
    public void HideAdmobbanner() { banner = false; print("ads: banner hidden"); }
    public void showNativeAd() { nativeAd = true; print("ads: native ad shown"); }
    public void hideNativeAd() { nativeAd = false; print("ads: native ad hidden"); }
    public void AdmobInterstital() { print("ads: interstitial shown"); }
    public void InterstitialAD() { print("ads: interstitial shown"); }
}

public class BillingService : MonoBehaviour
{
    public void Purchase(string item) { print("billing: " + item + " unpaid, nothing unlocked"); }
}

public class AnalyticsService : MonoBehaviour
{
    public void telterel_button(string label) { print("analytics: " + label); }
}
