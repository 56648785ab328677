// Stand-in for the advertising plug-in (Advertisements): no ad network is reached. It prints what
// it would show and keeps the consent; once initialised a rewarded video is always available, and
// showing it reports a finished video.
using System;

public class Advertisements
{
    static Advertisements instance;
    public bool debug;
    bool consent;
    bool initialized;

    public static Advertisements Instance
    {
        get { return instance ?? (instance = new Advertisements()); }
    }

    public void SetUserConsent(bool accept)
    {
        consent = accept;
    }

    public void Initialize()
    {
        initialized = true;
        Console.WriteLine("Ads: initialised, consent " + consent);
    }

    public void ShowInterstitial(Action<string> InterstitialClosed)
    {
        Console.WriteLine("Ads: interstitial shown, consent " + consent);
        InterstitialClosed("Stand-in");
    }

    public bool IsRewardVideoAvailable()
    {
        return initialized;
    }

    public void ShowRewardedVideo(Action<bool, string> CompleteMethod)
    {
        Console.WriteLine("Ads: rewarded video shown, consent " + consent);
        CompleteMethod(true, "Stand-in");
    }
}
