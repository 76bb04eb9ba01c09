// Stand-in for the AdMobBuddy ad network plug-in: only its types, for the build. No ad service is
// registered, and the game never asks for one while cReklama stays false.
using System;

namespace AdMobBuddy
{
    public class RewardedVideoEventArgs : EventArgs
    {
    }

    public interface IAdManager
    {
        event EventHandler<RewardedVideoEventArgs> OnVideoReward;

        void DisplayRewardedVideoAd();

        void DisplayInterstitialAd();
    }
}
