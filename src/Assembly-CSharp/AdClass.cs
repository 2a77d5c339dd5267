/*
 * Runs the game's ads: a Nend banner that falls back to a Google bottom banner, an optional Google
 * top banner, and a rewarded video that tries Nend first and Google second. The class is not a
 * MonoBehaviour, so its owner must call Update every frame, and Init must run before that because
 * Update uses the Nend banner it finds. The start and stop methods only set state numbers, and
 * Update advances those states one step per frame. A rewarded run is StartAd, then polling
 * IsStopAd until it returns true, then reading IsAdSuccess. SDK callbacks share the same fields
 * and end a run through StopAd. When free is false, the start methods and Update do nothing and
 * IsStopAd always reports true.
 */
using System;
using System.Timers;
using UnityEngine;
using NendUnityPlugin.AD;
using NendUnityPlugin.AD.Video;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

///////////////////////////////////////////////////
// 広告処理あれこれ
public class AdClass
{
	NendAdBanner m_nendBanner = null;

	NendAdRewardedVideo m_rewardedVideoAd;

	/// <summary>
	/// Shared stop request for both banner state machines; once it is set, the next Update tears
	/// down both the bottom and the top banner.
	/// </summary>
	bool m_bannerStop = false;
	/// <summary>
	/// Rewarded-video state: 0 idle, 50 load Nend, 51 wait for Nend, 52 Nend showing, 200 request
	/// Google, 201 Google loading or showing, and 100 then 1, a path that ends the run two frames
	/// later with no reward.
	/// </summary>
	int m_interMove = 0;
	/// <summary>
	/// Bottom banner state: 2 show Nend, 3 watch Nend, 4 start Google, 5 Google shown, 0 idle.
	/// </summary>
	int m_bannerMove = 0;
	int m_bannerTopMove = 0;

	/// <summary>
	/// True while no rewarded run is in progress; it starts true, so IsStopAd reports idle before
	/// the first StartAd.
	/// </summary>
	bool m_interStop = true;

	GameObject m_endBtn;

	private bool m_amazonFlag = false;

	public bool IsAdSuccess()
	{
		return m_adSuccess;
	}

	private bool m_adSuccess = false;

	private bool m_FREE = true;

	public void Init(bool free, string amazonKey, string NendMovieSpotId, string NendMovieApiKey, string NendFullSpotId, string NendFullApiKey, bool debug, bool amazonFlag, string googleApiId, string googleBannerId, string googleInternalId)
	{
		m_amazonFlag = amazonFlag;
		// The argument is overwritten here, so the Amazon branches in StartAd and in the Google
		// load-failure handler do not run.
		m_amazonFlag = false;
		m_FREE = free;

		GameObject canvas = GameObject.Find("AdCanvas");
		m_endBtn = canvas.transform.Find("AdEndButton").gameObject;
		m_endBtn.SetActive(false);

		if (googleApiId != "") {
			m_googleBannerId = googleBannerId;
			m_googleInternalId = googleInternalId;
			GoogleMobileAds.Api.MobileAds.Initialize (googleApiId);
            m_googleRewardBasedVideo = RewardBasedVideoAd.Instance;
            m_googleRewardBasedVideo.OnAdLoaded += GoogleHandleRewardBasedVideoLoad;
            m_googleRewardBasedVideo.OnAdFailedToLoad += GoogleHandleRewardBasedVideoFailedToLoad;
            m_googleRewardBasedVideo.OnAdRewarded += GoogleHandleRewardBasedVideoRewarded;
            m_googleRewardBasedVideo.OnAdClosed += GoogleHandleRewardBasedVideoClosed;
		}

		// A second Init returns here, so the Nend banner and video are wired only once per
		// instance; the Google block above is not behind this check.
		if (m_nendBanner != null) {
			return ;
		}

		m_nendBanner = GameObject.Find ("NendBannerObject").GetComponent <NendAdBanner> ();
		m_nendBanner.AdFailedToReceive += OnFailToReceiveBannerNendAd;
		m_nendBanner.AdReceived += OnReceiveBannerNendAd;
		// The banner starts hidden, and Update shows it only after BannerStart.
		m_nendBanner.Hide();

		try
		{
			/* 動画広告のクライアントを生成 */
			m_rewardedVideoAd = NendAdRewardedVideo.NewVideoAd(NendMovieSpotId, NendMovieApiKey);

			/* 広告読み込み失敗時に呼ばれるリスナーの登録 */
			m_rewardedVideoAd.AdFailedToLoad += delegate (NendAdVideo instance, int errorCode) {
				// A Nend load failure hands the run to the Google video on the next Update.
				m_interMove = 200;
			};
            
			/* 広告再生失敗時に呼ばれるリスナーの登録 */
			m_rewardedVideoAd.AdFailedToPlay += delegate (NendAdVideo instance) {
				m_interMove = 200;
			};

			/* 広告を閉じた際に呼ばれるリスナーの登録 */
			m_rewardedVideoAd.AdClosed +=
				delegate (NendAdVideo instance) {
		        	// The state is still 52 only if no Rewarded callback has already ended the
		        	// run, so a close here ends it with m_adSuccess still false.
		        	if (m_interMove == 52) {
						StopAd ();
					}
				};
			// A reward marks success and ends the run at once; the close callback that follows
			// then sees state 0 and does nothing.
			m_rewardedVideoAd.Rewarded += 
				delegate (NendAdVideo instance, NendAdRewardedItem rewardedItem) {
					m_adSuccess = true;
					StopAd ();
				};
		}
		catch (Exception)
		{
            /* ...スポットIDやAPI Keyが未設定の場合に動画生成に失敗 */
		}
	}

    /// <summary>
    /// The Google SDK calls this once the video requested in state 200 is ready, and it is shown
    /// immediately.
    /// </summary>
    public void GoogleHandleRewardBasedVideoLoad(object sender, EventArgs args)
    {
        m_googleRewardBasedVideo.Show();
    }

    /// <summary>
    /// Update also calls this directly with null arguments when no Google video id is set, which is
    /// why the log checks args; outside the Amazon path, a failure ends the run with no reward.
    /// </summary>
    public void GoogleHandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		Debug.Log("GoogleAdsFailed:" + (args != null ? args.Message : ""));

        if (m_amazonFlag) {
	        m_interMove = 100;
			return;
		}
		m_adSuccess = false;
		StopAd ();
    }

    public void GoogleHandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
    	// State 201 means the video closed before any reward callback reset the state, so the run
    	// ends with no reward.
    	if (m_interMove == 201) {
			StopAd ();
		}
    }

    public void GoogleHandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        m_adSuccess = true;
        StopAd();
    }

    public string GetDebugString()
	{
		return "";
	}

	public void SetHtmlId(string id)
	{
	}

	/// <summary>
	/// Starts the Google top banner unless one is already active; it clears the shared stop flag,
	/// which also lets a running bottom banner continue.
	/// </summary>
	public void TopBannerStart()
	{
		if (m_FREE == false) {
			return ;
		}
		if (m_bannerTopMove != 0) {
			return ;
		}
		m_bannerStop = false;
		m_bannerTopMove = 1;
	}

	/// <summary>
	/// Enters the bottom banner machine at state 2 and does nothing while a bottom banner run is
	/// already active.
	/// </summary>
	public void BannerStart()
	{
		if (m_FREE == false) {
			return ;
		}
		if (m_bannerMove != 0) {
			return ;
		}
		m_bannerStop = false;
		m_bannerMove = 2;
	}

	public void BannerStop()
	{
		m_bannerStop = true;
	}

	/// <summary>
	/// Clears the previous result and queues the rewarded flow; the actual load happens on the next
	/// Update.
	/// </summary>
	public void StartAd()
	{
		if (m_FREE == false) {
			return ;
		}
		m_adSuccess = false;
		m_interStop = false;
		if (m_amazonFlag) {
			m_interMove = 100;
			return ;
		}
		m_interMove = 50;
	}

	/// <summary>
	/// Returns true for non-free builds, so a caller polling for the end of an ad never waits.
	/// </summary>
	public bool IsStopAd()
	{
		if (m_FREE == false) {
			return true;
		}
		return m_interStop;
	}

	/// <summary>
	/// Ends the current rewarded run without changing m_adSuccess; callbacks that grant a reward
	/// set it before calling this.
	/// </summary>
	public void StopAd()
	{
		m_interStop = true;
		m_interMove = 0;
	}
	
	public void OnScreenSizeChanged()
	{
	}

	public void OnFailToReceiveBannerNendAd(object sender, NendUnityPlugin.Common.NendAdErrorEventArgs args)
	{
		m_nendBannerSuccess = false;
	}

	public void OnReceiveBannerNendAd( object sender, EventArgs args)
	{
		m_nendBannerSuccess = true;
	}

	private bool m_nendBannerSuccess = false;

	AdRequest GetAdRequest()
	{
		// Each call builds a new request with one test device registered.
		return new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build();
	}

    private BannerView m_googleBannerBottomView = null;
    private BannerView m_googleBannerTopView = null;

    private RewardBasedVideoAd m_googleRewardBasedVideo = null;
    private string m_googleBannerId = "";
    private string m_googleInternalId = "";
    // Update is called once per frame
    public void Update()
	{
		if (m_FREE == false) {
			return ;
		}
		// The bottom banner shows Nend first; if the Nend failure callback clears
		// m_nendBannerSuccess during state 3, Nend is hidden and a Google bottom banner takes its
		// place.
		switch (m_bannerMove) {
		case 1:
			m_bannerMove++;
			break;
		case 2:
			if (m_bannerStop) {
				m_bannerMove = 0;
				break;
			}
			// Success is assumed before showing, so state 3 moves on only if the failure callback
			// clears this flag afterwards.
			m_nendBannerSuccess = true;
			m_nendBanner.Show ();
			m_bannerMove++;
			break;
		case 3:
			if (m_bannerStop) {
				m_nendBanner.Hide ();
				m_bannerMove = 0;
				break;
			}
			if (m_nendBannerSuccess == false) {
				m_nendBanner.Hide ();
				m_bannerMove++;
			}
			break;
		case 4:
			// Without a Google banner id there is no fallback, and the bottom banner run simply
			// ends.
			if (m_googleBannerId != "") {
				Debug.Log("Google AD Start");
				m_googleBannerBottomView = new BannerView(m_googleBannerId, AdSize.Banner, AdPosition.Bottom);
				AdRequest request = GetAdRequest ();
				m_googleBannerBottomView.LoadAd (request);
				m_bannerMove++;
			} else {
				m_bannerMove = 0;
			}
			break;
		case 5:
			if (m_bannerStop) {
				// Destroys the Google view on stop; the Nend banner was already hidden in state 3.
				m_googleBannerBottomView.Destroy ();
				m_googleBannerBottomView = null;
				m_bannerMove = 0;
			}
			break;
		}
		// The top banner uses Google only, and state 2 waits for the shared stop flag.
		switch (m_bannerTopMove) {
		case 1:
			if (m_googleBannerId != "") {
				m_googleBannerTopView = new BannerView(m_googleBannerId, AdSize.Banner, AdPosition.Top);
				AdRequest request = GetAdRequest ();
				m_googleBannerTopView.LoadAd (request);
				m_bannerTopMove++;
			} else {
				m_bannerTopMove = 0;
			}
			break;
		case 2:
			if (m_bannerStop) {
				m_googleBannerTopView.Destroy ();
				m_googleBannerTopView = null;
				m_bannerTopMove = 0;
			}
			break;
		}
		switch (m_interMove) {
		case 50:
			if (m_rewardedVideoAd == null) {
				// 動画を作れなかったときは読み込み失敗と同じ
				m_interMove = 200;
				break;
			}
			m_rewardedVideoAd.Load ();
			m_interMove++;
			break;
		// Polls each frame until Nend reports the video loaded; Show then moves the run to state
		// 52, where only SDK callbacks can end it.
		case 51:
			if (m_rewardedVideoAd.IsLoaded ()) {
				m_interMove++;
				m_rewardedVideoAd.Show ();
			}
			break;
		case 1:
			StopAd();
			break;
		// 100 moves to 1, and state 1 calls StopAd, so this path ends two frames later with
		// m_adSuccess false.
		case 100:
			m_interMove = 1;
			break;
		case 200:
            // The state moves to 201 before the SDK call so the close handler can tell that a
            // Google run is active; success then arrives through the reward handler.
            if (m_googleInternalId != "")
            {
                AdRequest request = GetAdRequest();
				m_interMove++;
                m_googleRewardBasedVideo.LoadAd(request, m_googleInternalId);
            }
            else
            {
                GoogleHandleRewardBasedVideoFailedToLoad(null, null);
            }
			break;
		}
	}
}
