namespace GoogleMobileAds.Api {
  using System;

  /// <summary>
  /// @cond: internal
  /// Event args passed in a failed to load ad event.
  /// </summary>
  public class AdFailedToLoadEventArgs : EventArgs {
    /// <summary>
    /// Text describing why the ad failed to load.
    /// </summary>
    public string Message {
      get; set;
    }
  }
}
