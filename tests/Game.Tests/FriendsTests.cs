/*
 * Drives the friends features from the home map through Play's text commands and checks both the
 * printed screen and the server's Player records. Home returns the server's Player for the device,
 * so a test can compare the UI text with server state after its taps. Screen and Search bundle
 * repeated command runs, and the ids typed refer to players already in the server world.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// The friends jobs from the home map by the Host's commands, against the game server stand-in:
// the friends menu, the keyword meet-up, sending AP, the day's friend mission and the invite code.
public class FriendsTests : Play
{
	/// <summary>
	/// Appends the screen command so the result ends with a dump of the current screen; with no
	/// commands it only dumps the screen.
	/// </summary>
	private static string Screen(params string[] commands)
	{
		return Run(commands.Concat(new[] { "screen" }).ToArray());
	}

	/// <summary>
	/// Opens the friends menu, switches to the search tab, types the id and searches; the waits let
	/// the server replies arrive before the dump.
	/// </summary>
	private static string Search(string id)
	{
		return Screen("tap Friends", "wait 2", "tap TabSeek", "tap IdInput", "type " + id, "tap Search", "wait 2");
	}

	[Fact]
	public void TheFriendsMenuApprovesRejectsAndDissolves()
	{
		GameServer.Player me = Home("Hanako");
		me.Requests.Add(server.World.Other("100000000005"));
		Assert.Contains("\"たろう\"", Screen("tap Friends", "wait 2"));
		Assert.Contains("\"さくら\"", Screen("tap TabAccept", "wait 2"));

		Assert.Contains("\"はなこさんからのフレンド申請を承認しますか？\"", Screen("tap 000FRIENDS_MENU(Clone)/Approv", "wait 1"));
		// Red confirms the approval, then the second request is rejected the same way, which
		// leaves the player's request list empty.
		Run("tap Red", "wait 2", "tap Reject", "wait 1", "tap Red", "wait 2");
		Assert.Empty(me.Requests);
		string list = Screen("tap TabFriends", "wait 2");
		// The header counts the friends against the cap: two after the approval.
		Assert.Contains("\"フレンド  [444444]2/20[444444]\"", list);
		Assert.Contains("\"はなこ\"", list);
		Assert.DoesNotContain("\"さくら\"", list);

		Run("tap 000FRIENDS_MENU(Clone)/Dissolve", "wait 1", "tap Red", "wait 2");
		Assert.Equal(new[] { "はなこ" }, me.Friends.Select(f => f.Name));
		Assert.DoesNotContain("\"たろう\"", Screen());
	}

	[Fact]
	public void AFriendIsFoundByIdAndAskedAndTheOwnIdIsCopied()
	{
		GameServer.Player me = Home("Hanako");
		// Prefer asks for confirmation and Red sends the request, which the server turns into a
		// friendship, as the Friends check below shows.
		Assert.Contains("\"さくら\"", Search("100000000005"));
		Assert.Contains("\"さくらさんにフレンド申請をしますか？\"", Screen("tap Prefer", "wait 1"));
		Run("tap Red", "wait 2", "tap CopyId");
		Assert.Contains("さくら", me.Friends.Select(f => f.Name));
		Assert.Equal(me.PublicId, ClipboardHelper.clipBoard);
	}

	/// <summary>
	/// The second id is the one the test treats as the player's own; in both cases the game shows
	/// its own alert text.
	/// </summary>
	[Theory]
	[InlineData("99999999", "該当するプレイヤーが見つかりませんでした")]
	[InlineData("2000.0000.0001", "自分自身は検索できません。")]
	public void AnUnknownIdOrTheOwnIdGetsTheGamesAlert(string id, string alert)
	{
		Home("Hanako");
		Assert.Contains("\"" + alert + "\"", Search(id));
	}

	[Fact]
	public void AFoundFriendIsNotAskedAgain()
	{
		Home("Hanako");
		Assert.Contains("\"たろう\"", Search("100000000002"));
		Assert.DoesNotContain("N_F_C_PREFER", Screen("tap Prefer", "wait 1"));
	}

	[Fact]
	public void TheKeywordMeetUpFindsTheOtherPlayerAndRegistersThem()
	{
		GameServer.Player me = Home("Hanako");
		Run("tap FriendSearch", "wait 2", "tap や", "tap ま", "tap ひ", "tap A", "tap こ", "tap さ", "tap ん");
		Assert.Contains("Keyword \"やまびこさん\"", Screen());
		Assert.Contains("NotificationFriendHelp", Screen("tap Help", "wait 1"));
		Assert.Contains("Name \"はなこ\"", Screen("tap Close", "wait 1", "tap Query", "wait 2"));
		Run("tap Register", "wait 2");
		Assert.Contains("はなこ", me.Friends.Select(f => f.Name));
		Run("tap End", "wait 2");
		Assert.Equal("", me.Keyword);
	}

	[Fact]
	public void AFriendIsSentAp()
	{
		GameServer.Player me = Home("Hanako");
		Assert.Contains("\"たろうさんにおにぎり(５AP)をプレゼントしました。\"", Screen("tap Friends", "wait 2", "tap Base", "wait 2"));
		Assert.Contains(server.World.Other("100000000002"), me.ApSent.Keys);
	}

	[Fact]
	public void TheDaysFriendMissionShowsAfterTheLoginBonuses()
	{
		LoginBonuses("Hanako");
		Assert.Contains("\"Today's challenge: " + server.World.MissionName + "\"", Screen());
	}

	[Fact]
	public void AnInviteCodeSendsTheRewardAndTheInvitePageOpens()
	{
		GameServer.Player me = Home("Hanako");
		int presents = me.Presents.Count;
		// The OpenURL call is printed to Console.Error, so that writer is swapped for a
		// StringWriter during the banner tap and restored straight after.
		TextWriter log = Console.Error;
		StringWriter opened = new StringWriter();
		Console.SetError(opened);
		Run("tap MainMenu", "wait 2", "tap MenuInvite", "wait 2", "tap InviteBanner");
		Console.SetError(log);
		Assert.Contains("OpenURL: " + server.Url + "invite?id=" + me.InviteId, opened.ToString());

		Assert.Contains("を送りました。", Screen("tap Code", "type INV10000002", "tap Ok", "wait 2"));
		Assert.True(me.Invited);
		Assert.Equal(presents + 1, me.Presents.Count);
		Assert.DoesNotContain("Entry", Screen("tap Right", "wait 1", "tap MenuInvite", "wait 2"));
	}
}
