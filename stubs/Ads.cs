// Stand-ins for the ad networks' plug-ins (not the real SDKs): there is no ad network here, so each
// call prints one line naming the network and the call.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public static class CBExternal
    {
        public static void showInterstitial(CBLocation location) { Engine.Print("Chartboost: showInterstitial(" + location + ")"); }
    }
}

public static class HZInterstitialAd
{
    public static void show(string tag) { Engine.Print("HeyZap: HZInterstitialAd.show(" + tag + ")"); }
}

public static class LeadBoltWrapper
{
    public static void LoadInterstitial() { Engine.Print("LeadBolt: LoadInterstitial()"); }
}

public static class AdNetwork
{
    public static void loadAdNetwork() { Engine.Print("AdNetwork: loadAdNetwork()"); }
}

public static class AdMob
{
    public static void showInterstitial() { Engine.Print("AdMob: showInterstitial()"); }
}
