// Stand-in for the Google Mobile Ads types that src/GoogleMobileAds refers to but lacks: empty shapes; nothing loads.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
