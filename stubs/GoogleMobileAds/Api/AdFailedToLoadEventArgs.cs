using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event data that carries the error message when an ad fails to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets the ad error message reason.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
}
