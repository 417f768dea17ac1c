/*
 * Drives the game through text commands passed to Run (tap, type, key, wait, pause, screen), then
 * checks the fake server's player record, static game state or the screen text that Run returns.
 * Menu opens the home map's menu before its commands run, and Transfer fills in and sends the
 * account transfer dialog from that menu. Home brings a player to the home map, and its second
 * argument selects the device key used with server.PlayerOf. Tests that must see saved state or a
 * fresh start call Program.Start again in the middle of the test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The account and system jobs from the home map's menu, as the Host plays them: the name, the
// account transfer, the options and push, the cache, the server's errors, the back key, the ad SDK.
public class AccountTests : Play
{
	/// <summary>
	/// Tapping MenuButton and waiting a second lets the panel appear before the caller's commands
	/// run. Only the second Run's output is returned, so a trailing "screen" in then is what the
	/// caller gets back.
	/// </summary>
	private static string Menu(params string[] then)
	{
		Run("tap MenuButton", "wait 1");
		return Run(then);
	}

	/// <summary>
	/// The three-second wait at the end gives the transfer reply time to arrive before the caller
	/// checks the title screen or the error text.
	/// </summary>
	private static void Transfer(string id, string password)
	{
		Menu("tap Inherit", "wait 1", "tap Transfer", "wait 1", "tap TransferId", "type " + id, "tap TransferPass", "type " + password,
			"tap TransferOk", "wait 3");
	}

	[Fact]
	public void ANewNameIsSentAndShownOnTheHomeMap()
	{
		Home("Hanako");
		Menu("tap ChangeName", "wait 1", "tap NewName", "type Hana", "tap Change", "wait 2");
		// A one-argument Home pairs with PlayerOf(""), just as Home("Bob", "other") below pairs
		// with PlayerOf("other").
		Assert.Equal("Hana", server.PlayerOf("").Name);
		Assert.Contains("Name \"Hana\"", Run("screen"));
	}

	[Fact]
	public void AnEmptyNameIsRefused()
	{
		Home("Hanako");
		Menu("tap ChangeName", "wait 1", "tap Change", "wait 2");
		Assert.Equal("Hanako", server.PlayerOf("").Name);
		// The name dialog is still on screen and the server name is unchanged, which shows the
		// empty name was never sent.
		Assert.Contains("CHANGENAME(Clone)", Run("screen"));
	}

	[Fact]
	public void AnAccountIsTakenOverOnAnotherDeviceWithItsCodeAndPassword()
	{
		GameServer.Player alice = Home("Alice");
		Assert.Contains("Id \"" + alice.InheritId + "\"", Menu("tap Inherit", "wait 1", "screen"));
		Run("tap Copy");
		Assert.Equal(alice.InheritId, ClipboardHelper.clipBoard);
		Run("tap Pass", "type secret1", "tap Pass2", "type secret1", "tap Set", "wait 2");
		// Split('$')[0] keeps only the text before the first '$' placeholder, so the check holds
		// whatever value the game puts in its place.
		Assert.Contains(Text.Get((int)TEXT.INHERIT_SESSION_CAUTION).Split('$')[0], Run("screen"));
		Assert.Equal("secret1", alice.InheritPassword);

		// A second player on device key "other" takes over Alice's account. Assert.Same then shows
		// that this device now maps to Alice's own record, not to a copy.
		Home("Bob", "other");
		Transfer(alice.InheritId, "secret1");
		Assert.NotNull(GameObject.Find("TapToStart"));
		Run("tap TapToStart", "tap TapToStart", "wait 5");
		Assert.Same(alice, server.PlayerOf("other"));
		Assert.Contains("Name \"Alice\"", Run("screen"));
	}

	[Fact]
	public void AWrongTransferPasswordIsRefused()
	{
		// The account is made directly on the server. InheritExpire is set to int.MaxValue, so the
		// wrong password is the only thing that can refuse the transfer.
		GameServer.Player alice = server.World.NewPlayer("first");
		alice.InheritPassword = "secret1";
		alice.InheritExpire = int.MaxValue;
		Home("Bob", "other");
		Transfer(alice.InheritId, "secret2");
		Assert.Contains(Text.Get((int)TEXT.SAVE_SESSION_INVALID), Run("screen"));
		Assert.Equal("Bob", server.PlayerOf("other").Name);
	}

	[Fact]
	public void VolumesAndThePushSwitchAreKeptAfterARestart()
	{
		// GetTempFileName creates the file, and deleting it leaves a path with nothing saved, so
		// the first start begins from empty prefs.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		try
		{
			Home("Hanako", "", prefs);
			Menu("tap Option", "wait 1", "tap BgmSlider", "key LeftArrow", "key LeftArrow", "tap SeSlider", "key LeftArrow", "tap ApOff");
			Assert.Contains("BgmAmount \"8\"", Run("screen"));
			Run("tap MenuClose", "wait 2");

			// This restart uses the same prefs path, so the volumes and the push switch read back
			// here can only come from what was saved there.
			Program.Start(server.Url, prefs);
			Assert.Equal(0.75f, Singleton<SoundManager>.Instance.bgmVolume);
			Assert.Equal(0.875f, Singleton<SoundManager>.Instance.sfxVolume);
			Assert.False(OptionMenu.tellMeSettingPushAP());
		}
		finally
		{
			File.Delete(prefs);
		}
	}

	[Fact]
	public void PausingSchedulesTheApFullNoticeAndResumingCancelsIt()
	{
		GameServer.Player known = Home("Hanako");
		Run("pause true");
		Assert.Empty(Singleton<NetManager>.Instance.felloPush.scheduled);	// AP is full
		Run("pause false");

		// Ten AP with its last use now means AP is below full after the restart, so pausing must
		// schedule the "ap_max" notice. That notice is expected within 10 × ApRecoveryTime
		// seconds, with 60 s of slack for the time spent starting.
		known.Ap = 10;
		known.LastApUsedAt = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		Program.Start(server.Url);
		Run("wait 3", "tap TapToStart", "tap TapToStart", "wait 5", "pause true");
		Assert.Equal((int)Utils.IDLE_FPS, Application.targetFrameRate);
		double due = (Singleton<NetManager>.Instance.felloPush.scheduled["ap_max"].Value - DateTime.UtcNow).TotalSeconds;
		Assert.InRange(due, 10 * GameServer.Player.ApRecoveryTime - 60, 10 * GameServer.Player.ApRecoveryTime);
		Run("pause false");
		Assert.Empty(Singleton<NetManager>.Instance.felloPush.scheduled);
		Assert.Equal((int)Utils.MENU_FPS, Application.targetFrameRate);
	}

	[Fact]
	public void ClearingTheCacheReadsTheDataAgain()
	{
		Home("Hanako");
		Assert.Contains("0Mb", Menu("tap ClearCache", "wait 1", "screen"));
		// Clearing Stage.patterns and then moving to the next map page shows that the stage data
		// is read again after the cache was cleared.
		Stage.patterns = null;
		Run("tap Right", "wait 2");
		Assert.NotNull(Stage.patterns);
	}

	[Fact]
	public void AFailedRequestIsRetriedFromItsErrorPopup()
	{
		Home("Hanako");
		// ErrorCode 1 makes the server fail the request, and the popup shows that code in place of
		// '$'. After the code is reset, tapping Left sends the same request again, so the name
		// arrives without being typed again.
		server.ErrorCode = 1;
		Menu("tap ChangeName", "wait 1", "tap NewName", "type Hana", "tap Change", "wait 2");
		Assert.Contains(Text.Get((int)TEXT.N_ERROR_CONNECTION).Replace("$", "1"), Run("screen"));
		server.ErrorCode = 0;
		Run("tap Left", "wait 2");
		Assert.Equal("Hana", server.PlayerOf("").Name);
	}

	[Fact]
	public void MaintenanceAStoppedAccountAndAnOldVersionEachEndTheGameFromTheirPopup()
	{
		int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		foreach (TEXT message in new[] { TEXT.N_MAINTENANCE, TEXT.ERROR_MAINTENANCE, TEXT.PD_BAN_USER_VIOLATED })
		{
			// Each pass sets up one case. N_MAINTENANCE uses an end one hour ahead,
			// ERROR_MAINTENANCE uses ErrorCode 8 and PD_BAN_USER_VIOLATED uses ExtraFlags 4. The
			// other two settings are cleared in each pass, so they do not carry over from the
			// previous one.
			server.MaintenanceEnd = message == TEXT.N_MAINTENANCE ? now + 3600 : 0;
			server.MaintenanceStart = now;
			server.ErrorCode = (byte)(message == TEXT.ERROR_MAINTENANCE ? 8 : 0);
			server.ExtraFlags = message == TEXT.PD_BAN_USER_VIOLATED ? 4 : 0;
			Program.Start(server.Url);
			string screen = Run("wait 3", "screen");
			Assert.Contains(Text.Get((int)message).Split('$')[0], screen);
			if (message == TEXT.N_MAINTENANCE)
				Assert.Contains(DateTimeOffset.FromUnixTimeSeconds(now + 3600).ToLocalTime().ToString("HH:mm"), screen);
			Run("tap Right", "wait 1");
			Assert.True(EngineLoop.quitRequested);
		}
	}

	[Fact]
	public void TheBackKeyOnTheHomeMapAsksThenQuits()
	{
		Home("Hanako");
		Assert.Contains(Text.Get((int)TEXT.COMMON_94), Run("key Escape", "wait 1", "screen"));
		Run("tap Right", "wait 1");
		Assert.True(EngineLoop.quitRequested);
	}

	[Fact]
	public void TheAdSdkSendsItsConversionAtStart()
	{
		// With sdk: true the game's Java calls are recorded in AndroidJavaObject.calls, and one
		// second of running must include a sendConversion call.
		Program.Start(server.Url, sdk: true);
		Run("wait 1");
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("jp.APPTIZER.android.AdManager.sendConversion("));
	}
}
