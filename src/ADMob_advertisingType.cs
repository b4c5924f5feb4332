/// <summary>
/// Four ad kinds: bottom banner, quit banner, interstitial and video.
/// </summary>
public enum ADMob_advertisingType
{
    banner_bottom,
    banner_quit,
    interstitial,
    video,
}
