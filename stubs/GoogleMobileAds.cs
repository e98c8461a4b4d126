// Stand-in for the Google Mobile Ads plug-in: no ad network is reached. A requested video loads on
// the next frame, or fails with "No fill" where the environment variable ADS_NO_FILL is set, and
// Show starts it at once and plays it through on the next frame.
using System;
using UnityEngine.SceneManagement;

namespace GoogleMobileAds.Api {
	public static class MobileAds {
		public static void Initialize(string appId) {
		}
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class Reward : EventArgs {
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class RewardBasedVideoAd {
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) {
			SceneManager.pending.Enqueue(() => {
				if (Environment.GetEnvironmentVariable("ADS_NO_FILL") != null) {
					OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
				} else {
					loaded = true;
					OnAdLoaded?.Invoke(this, EventArgs.Empty);
				}
			});
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			SceneManager.pending.Enqueue(() => {
				OnAdRewarded?.Invoke(this, new Reward());
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			});
		}
	}
}
