/*
 * Tests the game's service hooks end to end: sign-in and the cloud save, leaderboard and
 * achievement output, the shop and billing, rate and link buttons, banner and full-screen ads, the
 * promotion scene, and sharing. Each test launches the game through Harness and drives it with
 * button presses and simulated flight. It then checks the static game state, PlayerPrefs and the
 * lines the services write to Harness.output. SaveDirWith seeds a save directory with both a local
 * prefs file and a cloud copy before launch, so the tests can see how the two are merged.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	/// <summary>
	/// Returns all of Harness.output as one string, so a Contains check can match any line in it,
	/// not only the latest.
	/// </summary>
	static string Printed()
	{
		return Harness.output.ToString();
	}

	static string SaveDirWith(string prefs, string cloud)
	{
		string save = Harness.NewSaveDir();
		File.WriteAllText(Path.Combine(save, "prefs.txt"), prefs);
		// The cloud file holds "state 0=" followed by the Base64 of the UTF-8 text, so tests can
		// pass readable comma-separated fields and the file gets the encoded form.
		File.WriteAllText(Path.Combine(save, "play-games-Player.txt"), "state 0=" + Convert.ToBase64String(Encoding.UTF8.GetBytes(cloud)));
		return save;
	}

	[Fact]
	public void SignInMergesTheCloudCopyAndSignOutAsksAgain()
	{
		// The local copy has 900 coins and 1 win and the cloud copy has 500 and 7. The asserts
		// expect 900 coins and 7 wins, the higher value of each here, and the cloud's purchase
		// list 0,1,2,3,21 written back to prefs.
		string save = SaveDirWith("coinCount=900\nwinCount=1", "500,7,0,1,2,3,21");
		Harness.Launch(save);
		Assert.Contains("[play games] signed in as Player", Printed());
		Assert.True(Harness.Gui.isSignin);
		Assert.Equal(900, Constants.coinCount);
		Assert.Equal(7, Constants.winCount);
		// Skin 21 in the cloud purchase list must count as owning BIRD_GOGGLE_RED.
		Assert.True(Constants.isPurchase(eBirdSkin.BIRD_GOGGLE_RED));
		Assert.Contains("purchaseInfo=0,1,2,3,21", File.ReadAllText(Path.Combine(save, "prefs.txt")));

		Harness.Press("OnSignout");
		Assert.False(Harness.Gui.isSignin);
		// While signed out, the lobby press opens the login notice instead. After 0.1 s the notice
		// closes and sign-in is back.
		Assert.True(Game.Press("OnClickLobby", null));
		Assert.Equal(ePopupMenu.POPUP_NTF_LOGIN, Constants.currentPopup);
		Assert.StartsWith("Login", Harness.Gui.popupWait.GetComponentInChildren<UILabel>().text);
		Harness.Wait(0.1f);
		Assert.Equal(ePopupMenu.POPUP_NONE, Constants.currentPopup);
		Assert.True(Harness.Gui.isSignin);
	}

	[Fact]
	public void ResultsPostScoresAndSaveTheCloudCopy()
	{
		string save = Harness.NewSaveDir();
		Harness.Launch(save);
		Harness.StartGame();
		Harness.Fly(6f);
		int score = Harness.Mgr.GetScore();
		Harness.Crash();
		// The posted line names the leaderboard, the run's score and the best kept for it; on a
		// first run both numbers are equal.
		Assert.Contains("[play games] score YOUR_LEADERBOARD_NORMAL_ID " + score + ", kept " + score, Printed());
		Assert.Contains("[play games] saved game 0 stored", Printed());
		Harness.Press("OnClickRank");
		Assert.Contains("[play games] scores of Player:\n[play games]   YOUR_LEADERBOARD_NORMAL_ID " + score, Printed());

		Harness.Gui.OnRevealingAchievement("first_flight");
		Harness.Press("OnClickMenu");
		Harness.Press("OnShowingAchievement");
		Assert.Contains("[play games]   first_flight 100", Printed());

		Harness.StartGame();
		Harness.Crash();
		// The second run crashes at once, scoring 0, and no zero may be posted to that
		// leaderboard.
		Assert.DoesNotContain("YOUR_LEADERBOARD_NORMAL_ID 0", Printed());

		int coins = Constants.coinCount;
		// With the local prefs deleted, only the cloud copy saved at the crash remains, so the
		// coin count must come back from it.
		File.Delete(Path.Combine(save, "prefs.txt"));
		Harness.Launch(save);
		Assert.Equal(coins, Constants.coinCount);
	}

	[Fact]
	public void TheShopSellsCoinsOnlyWhenBillingIsPaid()
	{
		Harness.Launch();
		Harness.Press("OnClick_Main_Shop");
		Assert.Equal(ePopupMenu.POPUP_SHOP, Constants.currentPopup);
		// Without answerPaid, billing reports the product unpaid and the coin count stays 0.
		Harness.Press("OnClick_Shop_Buy", "coin_1000");
		Assert.Contains("[billing] coin_1000 unpaid", Printed());
		Assert.Equal(0, Constants.coinCount);
		Harness.Press("OnClick_Shop_Close");
		Assert.False(Harness.Gui.popupShop.gameObject.activeSelf);

		Harness.Press("OnClickLobby");
		Harness.Press("OnClick_Lobby_Shop");
		// With answerPaid set, the purchase must credit 6000 coins to the count, PlayerPrefs, the
		// on-screen label and the cloud save.
		InAppBilling.answerPaid = true;
		Harness.Press("OnClick_Shop_Buy", "coin_6000");
		Assert.Equal(6000, Constants.coinCount);
		Assert.Equal(6000, PlayerPrefs.GetInt("coinCount", 0));
		Assert.Equal("6000", Harness.Mgr.coinScoreManager.GetComponent<ScoreMgr>().scoreLabel.text);
		Assert.Contains("[play games] saved game 0 stored", Printed());
	}

	[Fact]
	public void RateUnlocksTheBirdAndTheLinksOpenTheirPages()
	{
		string save = Harness.NewSaveDir();
		Harness.Launch(save);
		Harness.Press("OnClick_Main_Lock");
		Assert.Equal(ePopupMenu.POPUP_RATE, Constants.currentPopup);
		// Rating closes the popup and stores lockBird as 1, which hides the main-menu lock button
		// after the relaunch below.
		Harness.Press("OnClick_Rate_Rate");
		Assert.Equal(ePopupMenu.POPUP_NONE, Constants.currentPopup);
		Assert.Equal(1, PlayerPrefs.GetInt("lockBird", 0));
		Harness.Press("OnClick_Ntf_Link");
		Assert.False(Harness.Gui.noticePopup.activeSelf);
		Harness.Press("OnClick_Main_Web");
		// The rate press and the notice link each open the store page, then the web button opens
		// the site, so the three lines appear in this order.
		Assert.Contains("[open url] market://details?id=com.zalmevel.bird3d\n[open url] market://details?id=com.zalmevel.bird3d\n[open url] http://www.bird3d.example/", Printed());

		Harness.Launch(save);
		Assert.False(Harness.Gui.mainMenuLockButton.activeSelf);
		// Exiting must persist the interstitial counter under admobCount.
		Constants.admobInterstitialCount = 40;
		Harness.Press("OnClickExit");
		Assert.True(Engine.quit);
		Assert.Equal(40, PlayerPrefs.GetInt("admobCount", 0));
	}

	[Fact]
	public void BannerFollowsTheScreensAndEnoughResultsBringTheFullScreenAd()
	{
		Harness.Launch();
		Assert.True(AdMobPlugin.bannerShown);
		Harness.Gui.scrollButton.Drag(0f);
		for (int result = 1; result <= 6; result++)
		{
			Harness.StartGame();
			Assert.False(AdMobPlugin.bannerShown);
			Harness.Crash();
			Assert.True(AdMobPlugin.bannerShown);
			// After the sixth result the game stays on the result screen, so the next OnClickStart
			// restarts from it.
			if (result < 6)
			{
				Harness.Press("OnClickMenu");
			}
		}
		// Six results must reset the interstitial counter to 0 and set homeAd to 1, yet no
		// full-screen ad may show before the next start.
		Assert.Equal(0, Constants.admobInterstitialCount);
		Assert.Equal(1, PlayerPrefs.GetInt("homeAd", 0));
		Assert.DoesNotContain("[ad] full-screen", Printed());
		Harness.Press("OnClickStart");
		Assert.Contains("[ad] full-screen ad shown", Printed());
		// The ad holds back the restart: the state is still GAME_RESULT at 0.5 s and reaches
		// GAME_PAUSE by 1.7 s.
		Harness.Wait(0.5f);
		Assert.Equal(eGameState.GAME_RESULT, Constants.gameState);
		Harness.Wait(1.2f);
		Assert.Equal(eGameState.GAME_PAUSE, Constants.gameState);
	}

	/// <summary>Seeds 1 and 3 draw 24 and 29 in FullAdManager.Awake, so the promotion stays up.</summary>
	[Fact]
	public void APromotionThatStaysUpTakesItsAdButtonOrClosesItselfAfterFiveSeconds()
	{
		Harness.Launch(seed: 1);
		Assert.Equal("Promo", Engine.sceneName);
		// Game.Do takes a text command. Pressing the promotion's ad button opens the store page
		// and goes on to the main menu.
		Game.Do("press OnClickAd");
		Assert.Contains("[open url] market://details?id=com.zalmevel.bird3d", Printed());
		Assert.Equal(eMenuState.MENU_MAIN, Constants.currentMenu);

		Harness.Launch(seed: 3);
		// Left alone, the promotion is still up at 4.9 s and gone by 5.1 s.
		Game.Do("wait 4.9");
		Assert.Equal("Promo", Engine.sceneName);
		Game.Do("wait 0.2");
		Assert.Equal(eMenuState.MENU_MAIN, Constants.currentMenu);
	}

	[Fact]
	public void ShareSendsTheScoreThroughTheAndroidBridge()
	{
		Harness.Launch();
		Harness.StartGame();
		Harness.Fly(4f);
		int score = Harness.Mgr.GetScore();
		Harness.Crash();
		// The log must show the current activity being fetched and a shareText call whose message
		// carries the run's score.
		Harness.Press("TouchShares");
		Assert.Contains("[android] com.unity3d.player.UnityPlayer.currentActivity", Printed());
		Assert.Contains(".shareText(com.unity3d.player.UnityPlayer.currentActivity, Share, ", Printed());
		Assert.Contains("My score is " + score + "@", Printed());
	}
}
