using System.IO;
using UnityEngine;
using Xunit;

// The gacha and the shop, played from the home map through the Host's commands: the gacha list and
// its info, a draw from the server, buying jewels through the billing stand-in (unpaid unless the
// test completes the purchase), and exchanging jewels for money.
public class GachaShopTests : Play
{
	[Fact]
	public void TheGachaListShowsTheServersGachasAndTheirInfo()
	{
		Home("Hanako");
		string list = Run("tap GachaButton", "wait 2", "screen");
		Assert.Contains("Title \"ノーマルガチャ\"", list);
		Assert.Contains("Price \"5000銭\"", list);
		Run("tap Views/001List/Info", "wait 1");
		Assert.Contains("Title \"プレミアムガチャ\"", Run("screen"));
		UITexture row = (UITexture)GameObject.Find("List/101List").GetComponent(typeof(UITexture));
		Assert.EndsWith("static/banner_gacha_s_2_2.png", row.mainTexture.name);
		Assert.Contains("Price \"1000銭\"", Run("tap PageBack", "wait 1", "screen"));
		string home = Run("tap PageClose", "wait 2", "screen");
		Assert.Contains("MapButton1", home);
		Assert.DoesNotContain("Views", home);
	}

	[Fact]
	public void ADrawSpendsMoneyOnAUnitFromTheServerAndTooLittleMoneyOffersTheExchange()
	{
		GameServer.Player p = Home("Hanako");
		Run("tap GachaButton", "wait 2", "tap Views/000List/Go", "wait 1");
		Assert.Contains("\"1000銭を使います\"", Run("screen"));
		// The scene, then the rope shaken from side to side, then a tap once the unit is shown.
		Run("tap Right", "wait 8", "tap RopeLeft", "tap RopeRight", "tap RopeLeft", "wait 4", "tap RopeLeft", "wait 4");
		// The draw takes the count from 5 to 6 units, so Units[5] is the drawn one; money ends at
		// 0 because the player held exactly the 1000 the draw costs.
		Assert.Equal(6, p.Units.Count);
		string card = Run("screen");
		Assert.Contains("Title \"" + p.Units[5].Master.Name + "\"", card);
		Assert.Contains("Money \"0\"", card);
		Assert.Equal(0, p.Money);

		// With 0 money the same draw shows the shortage, and Right opens the exchange offer;
		// jewels stay 10, so only showing it spends nothing.
		Run("tap PageBack", "wait 2", "tap Views/000List/Go", "wait 1");
		Assert.Contains("\"銭がたりません\"", Run("screen"));
		Assert.Contains("Name \"10,000銭\"", Run("tap Right", "wait 2", "screen"));
		Assert.Equal(10, p.Jewel);
	}

	[Fact]
	public void AnUnpaidPurchaseGrantsNothing()
	{
		GameServer.Player p = Home("Hanako");
		Run("tap ShopButton", "wait 2", "tap Balls/Table/0List", "wait 1");
		Assert.Contains("Object \"x5個\"", Run("screen"));
		// Console.Error is swapped to catch the store's failure message and restored right after
		// the tap, before any assert runs.
		TextWriter error = System.Console.Error;
		StringWriter log = new StringWriter();
		System.Console.SetError(log);
		Run("tap Yes", "wait 2");
		System.Console.SetError(error);
		Assert.Contains("Purchase failed: ", log.ToString());
		Assert.Equal(10, p.Jewel);
		Assert.Contains("Jewel \"10\"", Run("screen"));
		// 0 means no purchase is left waiting to be sent again.
		Assert.Equal(0, PlayerPrefs.GetInt("purchase_save"));
	}

	[Fact]
	public void APurchaseTheTestCompletesBringsItsJewelsForAReceiptTheServerKnows()
	{
		GameServer.Player p = Home("Hanako");
		Run("tap ShopButton", "wait 2", "tap Balls/Table/1List", "wait 1");
		Unibiller.CompleteNextPurchaseForTest("receipt-1");
		server.Receipts.Add("receipt-1");
		Run("tap Yes", "wait 2");
		Assert.Equal(40, p.Jewel);
		string screen = Run("screen");
		Assert.Contains("\"勾玉30個の購入が完了しました。\"", screen);
		Assert.Contains("Jewel \"40\"", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("purchase_save"));
	}

	[Fact]
	public void APurchaseTheServerDidNotConfirmIsSentAgainAtTheNextStart()
	{
		// GetTempFileName creates the file, so it is deleted to leave a fresh path with no saved
		// prefs.
		string file = Path.GetTempFileName();
		File.Delete(file);
		try
		{
			GameServer.Player p = Home("Hanako", prefs: file);
			Run("tap ShopButton", "wait 2", "tap Balls/Table/0List", "wait 1");
			Unibiller.CompleteNextPurchaseForTest("receipt-2");
			Run("tap Yes", "wait 2");
			// receipt-2 is not yet known to the server, so no jewels are granted, but the flag
			// records the paid purchase.
			Assert.Equal(10, p.Jewel);
			Assert.Equal(1, PlayerPrefs.GetInt("purchase_save"));

			// The store did take the payment; the next start tells the server again.
			server.Receipts.Add("receipt-2");
			// The restart reuses the same prefs file, so it sends the flagged receipt again: 10 +
			// 5 = 15 jewels, and the flag clears.
			Program.Start(server.Url, file);
			Run("wait 3");
			Assert.Equal(15, p.Jewel);
			Assert.Equal(0, PlayerPrefs.GetInt("purchase_save"));
		}
		finally
		{
			// Cleared so later tests do not read or write the deleted file.
			PlayerPrefs.filePath = null;
			File.Delete(file);
		}
	}

	[Fact]
	public void AnExchangeTurnsJewelsIntoMoneyAndTooFewJewelsOfferTheStore()
	{
		GameServer.Player p = Home("Hanako");
		Run("tap ShopButton", "wait 2", "tap ExchangeTab", "wait 2", "tap Exchanges/Table/0List", "wait 1");
		Assert.Contains("Zeni \"10000銭\"", Run("screen"));
		Run("tap Yes", "wait 2");
		Assert.Equal(0, p.Jewel);
		// The exchange adds 10000 to the starting 1000, giving 11000.
		Assert.Equal(11000, p.Money);
		string shop = Run("screen");
		Assert.Contains("Money \"11000\"", shop);
		Assert.Contains("Jewel \"0\"", shop);

		// The list filled again knows the jewels are gone.
		Run("tap BuyTab", "wait 2", "tap ExchangeTab", "wait 2", "tap Exchanges/Table/0List", "wait 1");
		Assert.Contains("\"勾玉がたりません\"", Run("screen"));
		Assert.Contains("Name \"5個\"", Run("tap Right", "wait 2", "screen"));
	}
}
