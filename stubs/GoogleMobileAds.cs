// Stand-in for the Google Mobile Ads plugin, not the plugin: there is no ad network here, so every
// load fails with a message saying so and no ad is ever loaded or shown.
using System;

namespace GoogleMobileAds.Api {

	public class InterstitialAd {

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd(string adUnitId) {
		}

		public void LoadAd(AdRequest request) {
			if (AdFailedToLoad != null)
				AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "no ad network here" });
		}

		public bool IsLoaded() {
			return false;
		}

		public void Show() {
		}

		public void Destroy() {
		}
	}

	public class BannerView : InterstitialAd {
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) {
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top }

	public enum Gender { Male }

	public class AdRequest {

		public const string TestDeviceSimulator = "SIMULATOR";

		/// <summary>
		/// Each setter drops its argument and Build returns an empty request, while the plugin's
		/// Builder gathers them into the request it builds.
		/// </summary>
		public class Builder {
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}
}
