using AndroidPlugin;
using OpenInAppPurchase;
using UnityEngine;

/// <summary>
/// The game's one door to the Android plugin: analytics, banners by slot, sign-in, achievements,
/// leaderboards, more games, sharing and purchases. It hands the plugin the receiver of its
/// callbacks, and lives across scenes.
/// </summary>
public class PluginScript : MonoBehaviour
{
	/// <summary>The store page shared with friends; the package's page when left empty.</summary>
	public string googlshare;
	public string minipage;
	/// <summary>Set while the more-games overlay is over the game.</summary>
	public bool zalriviaIsOpen;

	private static PluginScript _instance;

	public static PluginScript Instance
	{
		get { return _instance; }
	}

	private class Receiver : AndroidPlugin.EventHandler
	{
		public override void GameServices_onSignInSucceeded()
		{
			refreshSocial(true);
		}

		public override void GameServices_onSignInFailed()
		{
			refreshSocial(false);
		}

		public override void Inapp_onItemPurchaseOK(string itemId)
		{
			InAppRef.purchaseChanged(itemId, true);
		}

		public override void Inapp_onItemPurchaseNOK(string itemId)
		{
			Debug.Log("Purchase of " + itemId + " not completed");
		}

		public override void Inapp_onItemPurchaseRefunded(string itemId)
		{
			InAppRef.purchaseChanged(itemId, false);
		}

		public override void Zalrivia_AppOfTheDayReady(string key)
		{
			if (HomeUI.Instance != null)
			{
				HomeUI.Instance.buttonAOTD.show();
			}
		}

		private static void refreshSocial(bool signedIn)
		{
			if (HomeUI.Instance == null)
			{
				return;
			}
			HomeUI.Instance.refreshSocial(signedIn);
			if (HomeUI.Instance.socialPopup.gameObject.activeSelf)
			{
				HomeUI.Instance.socialPopup.refresh(signedIn);
			}
		}
	}

	private void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
		Core.Initialize(new Receiver());
		for (int slot = 0; slot <= (int)Pubs.Type.Back; slot++)
		{
			Adskit.addAdView(((Pubs.Type)slot).ToString(), Adskit.AdProvider.ADMOBMEDIATION, Adskit.AdType.BANNER, Adskit.AdPos.BOTTOM | Adskit.AdPos.CENTER_HORIZONTAL);
		}
		if (string.IsNullOrEmpty(googlshare))
		{
			googlshare = "https://play.google.com/store/apps/details?id=" + Core.PackageName;
		}
	}

	/// <summary>The game has frames again, so no overlay is over it.</summary>
	private void Update()
	{
		zalriviaIsOpen = false;
	}

	public void track(string page)
	{
		Analytics.track(page);
	}

	public void showPub(int index)
	{
		Adskit.showAds(index);
	}

	public void hidePub(int index)
	{
		Adskit.hideAds(index);
	}

	public void GPGSLogin()
	{
		GameServices.signIn();
	}

	public void GPGSLogout()
	{
		GameServices.signOut();
	}

	public bool isSignedIn()
	{
		return GameServices.isSignedIn();
	}

	public void showLeaderboards()
	{
		GameServices.Leaderboards.showAll();
	}

	public void showAchievements()
	{
		GameServices.Achievements.show();
	}

	public void submitAchievement(string id)
	{
		GameServices.Achievements.unlock(id);
	}

	public void restorePurchases()
	{
		Inapp.requestRestoreTransactions();
	}

	/// <summary>Asks for the app of the day; it comes back through Zalrivia_AppOfTheDayReady.</summary>
	public void showPromo()
	{
		Zalrivia.sendAppOfTheDay();
	}

	public void showMoreGames()
	{
		zalriviaIsOpen = true;
		Zalrivia.showMoreGames();
	}

	public void showFacebook(string pageId)
	{
		Application.OpenURL(Core.HasFacebookApp() ? "fb://page/" + pageId : "https://www.facebook.com/" + pageId);
	}

	public void share(string msg, string subject, string title, string url)
	{
		Core.share(msg, subject, title, url);
	}
}
