/*
 * Stand-in for the Google Mobile Ads SDK: no network and no ad service. A loaded ad is blank;
 * showing, hiding or destroying one logs a line naming the ad and its unit id, and shown tells
 * what stays on screen.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize(320, 50);
		public AdSize(int width, int height) {}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}

	public class CustomNativeEventArgs : EventArgs {}

	public class Reward : EventArgs {
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class RewardBasedVideoAd {}

	/// <summary>What the ads of this stand-in share: a unit id, loaded and shown.</summary>
	public class Ad {
		readonly string kind, adUnitId;
		public bool loaded, shown;
		protected Ad(string kind, string adUnitId) { this.kind = kind; this.adUnitId = adUnitId; }
		public virtual void LoadAd(AdRequest request) { loaded = true; }
		public virtual void Show() { shown = true; Log("shown"); }
		public void Hide() { shown = false; Log("hidden"); }
		public void Destroy() { shown = loaded = false; Log("destroyed"); }
		void Log(string what) { Debug.Log(kind + " " + adUnitId + " " + what); }
	}

	public class BannerView : Ad {
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId) {}
	}

	/// <summary>Single-use: showing it spends the loaded ad.</summary>
	public class InterstitialAd : Ad {
		public InterstitialAd(string adUnitId) : base("interstitial", adUnitId) {}
		public bool IsLoaded() { return loaded; }
		public override void Show() { base.Show(); loaded = shown = false; }
	}

	public class NativeExpressAdView : Ad {
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) : base("native express", adUnitId) {}
		public override void LoadAd(AdRequest request) {
			base.LoadAd(request);
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}
	}

	public class AdLoader : Ad {
		AdLoader(string adUnitId) : base("custom native", adUnitId) {}

		public class Builder {
			readonly string adUnitId;
			public Builder(string adUnitId) { this.adUnitId = adUnitId; }
			public Builder ForCustomNativeAd(string templateId) { return this; }
			public AdLoader Build() { return new AdLoader(adUnitId); }
		}
	}
}
