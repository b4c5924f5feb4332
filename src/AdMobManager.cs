/*
 * Wraps the Google Mobile Ads SDK for four ad kinds: a bottom banner, a quit banner, an
 * interstitial and a rewarded video. Init must run first: it starts the SDK and attaches handlers
 * to the shared reward video instance. The public RequestAd then loads the bottom banner, the
 * interstitial and the video. ShowAd shows an ad that is ready, or starts a new load through the
 * private RequestAd when it is not. The private RequestAd looks up the unit ID and sends each type
 * to its own request method. For the video, a flag set between the opening and closing events
 * decides whether Global.PanMgr.PlayGame is told a reward was earned.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobManager {
    /// <summary>
    /// Set by the public RequestAd once the three first loads have been asked for; it does not mean
    /// any ad has finished loading.
    /// </summary>
    public bool InitData { get; private set; }

    // 배너광고
    BannerView bannerViewBottom;
    BannerView bannerViewQuit;

    // 비디오 광고
    private RewardBasedVideoAd rewardVideo;
    // 전면 광고
    private InterstitialAd interstitialAd;

    /// <summary>
    /// Must run before any other call, because rewardVideo is only assigned here. The reward
    /// handlers are attached here and nowhere else, since the instance is shared and reloading it
    /// keeps them.
    /// </summary>
    public void Init() {
        // 광고를 초기화 한다. (App ID)
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);

        //리워드 광고 초기화
        rewardVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        this.rewardVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this.rewardVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
    }

    /// <summary>
    /// Every load gets a new request built with default settings, with no targeting or extras
    /// added.
    /// </summary>
    private AdRequest CreateAdRequest() {
        return new AdRequest.Builder()
                .Build();
    }

    /// <summary>
    /// The quit banner is left out here; it is created by the first ShowAd(banner_quit).
    /// </summary>
    public void RequestAd() {
        RequestAd(ADMob_advertisingType.banner_bottom);
        RequestAd(ADMob_advertisingType.interstitial);
        RequestAd(ADMob_advertisingType.video);

        InitData = true;
    }

    // 광고노출
    public void ShowAd(ADMob_advertisingType type) {
        // For the quit banner, the interstitial and the video, a load started here is not followed
        // by Show, so the ad only appears on a later ShowAd call.
        switch (type) {
            case ADMob_advertisingType.banner_bottom:
                // Relies on the public RequestAd having created bannerViewBottom; this case never
                // requests it.
                this.bannerViewBottom.Show();
                break;
            case ADMob_advertisingType.banner_quit:
                if (this.bannerViewQuit != null) {
                    this.bannerViewQuit.Show();
                } else {
                    // The first call only creates and loads the quit banner. A later call finds it
                    // non-null and takes the Show branch.
                    RequestAd(ADMob_advertisingType.banner_quit);
                }
                break;
            case ADMob_advertisingType.interstitial:
                if(this.interstitialAd.IsLoaded() == false) {
                    RequestAd(ADMob_advertisingType.interstitial);
                } else {
                    this.interstitialAd.Show();
                }
                break;
            case ADMob_advertisingType.video:
                if (this.rewardVideo.IsLoaded()) {
                    this.rewardVideo.Show();
                } else {
                    // When the video is not ready, a new load starts for next time, the player
                    // sees a message box, and the game moves on as if no reward was earned.
                    RequestAd(ADMob_advertisingType.video);

                    RewardVideoErrorMsg();

                    Global.PanMgr.PlayGame(false); // 다음단계 이동 
                }
                break;


            default:
                Debug.LogWarningFormat("Out of Range... ShowBannerAd type:{0}", type.ToString());
                break;
        }
    }

    // 광고 숨기기
    public void HideAd(ADMob_advertisingType type) {
        // Only the quit banner can be hidden; every other type is ignored.
        if(type == ADMob_advertisingType.banner_quit) {
            this.bannerViewQuit.Hide();
        }
    }

    /// <summary>
    /// Unknown types log an error and return null, which the private RequestAd would pass on to the
    /// request method.
    /// </summary>
    private string GetAdvertisingID(ADMob_advertisingType type) {
        switch(type) {
            case ADMob_advertisingType.banner_bottom:
                return "YOUR_BANNER_AD_UNIT_ID";
            case ADMob_advertisingType.banner_quit:
                return string.Empty;
            case ADMob_advertisingType.interstitial:
                return "YOUR_INTERSTITIAL_AD_UNIT_ID";
            case ADMob_advertisingType.video:
                return "YOUR_REWARDED_AD_UNIT_ID";

            default:
                Debug.LogErrorFormat("out of range... type:{0}", type.ToString());
                return null;
        }
    }

    // 광고 요청
    private void RequestAd(ADMob_advertisingType type) {
        // Every case fetches its ID from GetAdvertisingID first, so this and that switch must list
        // the same types.
        switch(type) {
            case ADMob_advertisingType.banner_bottom:
                RequestBannerBottom(GetAdvertisingID(type));
                break;
            case ADMob_advertisingType.banner_quit:
                RequestBannerQuit(GetAdvertisingID(type));
                break;
            case ADMob_advertisingType.interstitial:
                RequestInterstitial(GetAdvertisingID(type));
                break;
            case ADMob_advertisingType.video:
                RequestVideoLoad(GetAdvertisingID(type));
                break;

            default:
                Debug.LogWarningFormat("Out of Range... type:{0}", type.ToString());
                break;
        }
    }

    // 하단 배너광고 요청
    private void RequestBannerBottom(string Id) {
        // Destroying the old view before the field is replaced leaves only one bottom banner alive
        // at a time.
        if (this.bannerViewBottom != null) {
            this.bannerViewBottom.Destroy();
        }

        // 배너 광고 생성
        this.bannerViewBottom = new BannerView(Id, AdSize.SmartBanner, AdPosition.Bottom);
        this.bannerViewBottom.LoadAd(CreateAdRequest());
        // A failed load hands control to WaitADBannerBottom on the game control manager.
        this.bannerViewBottom.OnAdFailedToLoad += HandleOnAdFailedToLoad;
    }

    void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        Global.GameControlMgr.WaitADBannerBottom();
    }

    //quit배너 요청
    private void RequestBannerQuit(string Id) {
        if (this.bannerViewQuit != null) {
            this.bannerViewQuit.Destroy();
        }

        // 배너 광고 생성
        this.bannerViewQuit = new BannerView(Id, AdSize.MediumRectangle, AdPosition.Bottom);
        this.bannerViewQuit.LoadAd(CreateAdRequest());
    }

    //전면 광고 요청
    private void RequestInterstitial(string Id) {
        if(this.interstitialAd != null) {
            this.interstitialAd.Destroy();
        }

        this.interstitialAd = new InterstitialAd(Id);
        this.interstitialAd.LoadAd(CreateAdRequest());
        // Each new interstitial gets the close handler, which requests the next one, so after the
        // first request a fresh ad loads after every showing.
        this.interstitialAd.OnAdClosed += HandleOnInterstitialAdClosed;
    }

    public void HandleOnInterstitialAdClosed(object sender, System.EventArgs args) {
        this.interstitialAd.Destroy();
        // 광고 종료되면 광고 다시 요청
        RequestInterstitial(GetAdvertisingID(ADMob_advertisingType.interstitial));
    }

    //보상광고 요청
    private void RequestVideoLoad(string Id) {
        // The shared instance is loaded again in place rather than rebuilt, so the handlers
        // attached in Init stay in effect.
        rewardVideo.LoadAd(CreateAdRequest(), Id);
    }

    private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        Debug.LogFormat("HandleRewardBasedVideoFailedToLoad event received with message: {0}", args.Message);
    }

    private void HandleRewardBasedVideoOpened(object sender, System.EventArgs args) {
        // Reset on opening so a reward from an earlier viewing cannot carry over into this one.
        IsReward = false;

        // 파이어 베이스 log
        Global.FireBaseMgr.LogEvent(CFireBaseManager.LogType.RewardVideoAdMobOpening);
    }

    /// <summary>
    /// Example: opening sets false, the rewarded event sets true, and closing calls PlayGame(true).
    /// If the player closes the ad before the rewarded event fires, the flag stays false and
    /// PlayGame(false) runs.
    /// </summary>
    bool IsReward;
    private void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        IsReward = true;
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args) {
        Global.GameMgr.PassADPause = false;

        // 광고시청 프로세스, 보상조건달성(IsReward) / 미달성
        Global.PanMgr.PlayGame(IsReward);

        // Reloads only when nothing is loaded yet, so the next ShowAd(video) can find a ready ad.
        if(this.rewardVideo.IsLoaded() == false) {
            // 광고 로드 요청
            RequestAd(ADMob_advertisingType.video);
        }
    }

    // 덜 로드된경우 떠있는 팝업
    private void RewardVideoErrorMsg() {
        // Looks up interface text 900 and shows it in an OK-only box with no button callbacks.
        string title = Global.DataMgr.GetInterFaceText(900u);
        Global.WindowMgr.CreateMsgBox(title, EMSG_BOX_STYLE.EMSGBOX_STYLE_OK, null, null);
    }
}
