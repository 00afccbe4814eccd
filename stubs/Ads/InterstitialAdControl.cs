// A stand-in for the interstitial ad service: it records the placement it was asked to load and
// shows nothing.
namespace SDK.Api
{
    public class InterstitialAdControl
    {
        public string loadedPlacement;

        public void setAdListener() { }

        public void loadAds(string placement) => loadedPlacement = placement;
    }
}
