// Stand-in for the Google Mobile Ads SDK's Reward: the reward type and amount of a watched video.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }
}
