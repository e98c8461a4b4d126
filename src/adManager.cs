using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.Events;

/// <summary>
/// Rewarded-ad scene: it loads one video, shows it as soon as it loads, and every exit path returns
/// to the "pubg" scene.
/// </summary>
public class adManager : MonoBehaviour {
	RewardBasedVideoAd rewardBasedVideo;
	public GameObject closeButton;
	public Text adText;
	
    // Start is called before the first frame update
    void Start() {
		adText.text = "advert is loading";
		string appId = "YOUR_ADMOB_APP_ID";
		// This must run before any ad is requested below.
		MobileAds.Initialize(appId);

		// Instance is a shared singleton, so these handlers attach to the same object every time
		// this scene starts; OnDestroy takes them off when the scene goes.
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

		 // Called when an ad request has successfully loaded.
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		this.RequestRewardBasedVideo();
    }
	
	// Reads the shared instance, since closeButtonVoid clears rewardBasedVideo.
	void OnDestroy() {
		RewardBasedVideoAd ad = RewardBasedVideoAd.Instance;
		ad.OnAdLoaded -= HandleRewardBasedVideoLoaded;
		ad.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
		ad.OnAdOpening -= HandleRewardBasedVideoOpened;
		ad.OnAdStarted -= HandleRewardBasedVideoStarted;
		ad.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		ad.OnAdClosed -= HandleRewardBasedVideoClosed;
		ad.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
	}
	
	/// <summary>
	/// Wired to the close button, which only becomes visible after a load failure.
	/// </summary>
	public void closeButtonVoid(){
		rewardBasedVideo = null;
		SceneManager.LoadScene("pubg");
	}
	
	private void RequestRewardBasedVideo() {
		string adUnitId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
		AdRequest request = new AdRequest.Builder().Build();
		this.rewardBasedVideo.LoadAd(request, adUnitId);
	}
	
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args) {
		MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
		// Only the first ad is shown, as soon as it loads; later loads wait for the next visit.
		rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
		showAd();
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		MonoBehaviour.print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
		adText.text = "advert failed to load";
		closeButton.SetActive(true);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args) {
		MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args) {
		MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
		// Starts loading the next video while this one plays.
		RequestRewardBasedVideo();
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
		MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
		SceneManager.LoadScene("pubg");
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
		// GetInt yields 0 when the key was never set, so the first reward gives exactly 5 keys.
		PlayerPrefs.SetInt("keyCount", PlayerPrefs.GetInt("keyCount") + 5);
		SceneManager.LoadScene("pubg");
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args) {
		MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
		SceneManager.LoadScene("pubg");
	}
	
	public void showAd(){
		// Does nothing unless a video has finished loading.
		if(rewardBasedVideo.IsLoaded()){
			rewardBasedVideo.Show();
			RequestRewardBasedVideo();
		}
		
		
	}
	
}
