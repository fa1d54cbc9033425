/*
 * Checks scene start, the menu, heart spending, the countdown, the ranking and user data from the
 * server, the store link, the speed star, escape and in-app purchases. A proxy to a closed local
 * port stands in for an unreachable server, and rankData drives the server state directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class StartTests : Game
{
	[Fact]
	public void sceneStartClearsTheCountdownAndHidesTheBanner()
	{
		AdMobPlugin.ShowBannerView();
		Engine.clear();
		main m = Scene.build();
		m.countTexts_ngui.text = "3";
		m.countTexts.SetText("3");
		// One frame clears a countdown set to "3" on both the label and all eight shadow texts,
		// and hides a banner that was shown before the scene was built.
		Engine.frame();
		Assert.Equal("", m.countTexts_ngui.text);
		Assert.All(m.countTexts.texts, t => Assert.Equal("", t.Text));
		Assert.False(AdMobPlugin.bannerShown);
	}

	[Fact]
	public void rankingHeartsAndUserComeFromTheServer()
	{
		rankData("select=setRank", "name=ann", "country=fi", "Number=9", "score=12.5");
		run();
		// One server row fills the first slot. The second slot stays blank with a "0.00" score.
		Assert.Equal(new[] { "ann", "12.50", "fi", "", "0.00" }, new[] { game.label_listname[0].text, game.label_listscore[0].text,
			game.sprite_listflag[0].spriteName, game.label_listname[1].text, game.label_listscore[1].text });
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, shown(game.heartObjs));
		Assert.Equal(new[] { "1", "user1", "kr" }, new[] { GameManager.userNumber, GameManager.userName, GameManager.userflag });
	}

	[Fact]
	public void menuShowsTheSavedCharacterChoosesTheNextAndStarts()
	{
		// The saved character 1 is shown first. One look at circle_char moves it to 2 and saves
		// it.
		_Udid.ac._optionItems[0].character = 1;
		_Udid.ac.save();
		run();
		VrMenuManager menu = game.vrMenu;
		Assert.True(menu.menuObj.activeSelf);
		Assert.Equal(new[] { 1 }, shown(menu.charViews));
		run("look circle_char", "wait 2");
		Assert.Equal(2, saved.character);
		Assert.Equal(new[] { 2 }, shown(menu.charViews));
		run("look circle_gamestart", "wait 2");
		Assert.False(menu.menuObj.activeSelf);
		Assert.Equal(new[] { 2 }, shown(game.playerModels));
		// Starting shows model 2 with mass 25. A later run with host cleared must not reopen the
		// menu.
		Assert.Equal(25f, game.penguin.GetComponent<Rigidbody>().mass);
		host = null;
		run();
		Assert.False(game.vrMenu.menuObj.activeSelf);
	}

	[Fact]
	public void startCircleSpendsAHeartCountsDownAndSkis()
	{
		GameManager.Instance.isStart = true;
		run("look circle");
		List<string> counts = new List<string>();
		// 300 steps of 0.02 seconds cover 6 seconds, and a label value is recorded only when it
		// changes, so the list holds each countdown stage once.
		for (int i = 0; i < 300; i++)
		{
			run("wait 0.02");
			if (counts.LastOrDefault() != game.countTexts_ngui.text) counts.Add(game.countTexts_ngui.text);
		}
		Assert.Equal(new[] { "", "3", "2", "1", "GO!" }, counts);
		// Starting spends one of five hearts, leaving 4. The server's reply to one more useHeart
		// is then checked.
		Assert.Equal(4, saved.freeheart);
		Assert.Equal("1&3", rankData("select=useHeart", "Number=1"));
		Assert.True(game.speed > 50);
		// The speed label uses one decimal, so 63.27 shows as "63.3 km/h".
		Assert.Equal(game.speed.ToString("N1") + " km/h", game.num_ngui.text);
	}

	[Fact]
	public void withNoHeartTheStartSaysSoAndDoesNotCount()
	{
		GameManager.Instance.isStart = true;
		run();
		// Five useHeart calls drain the hearts before a fresh run tries to start.
		for (int i = 0; i < 5; i++) rankData("select=useHeart", "Number=1");
		host = null;
		run("look circle", "wait 3");
		Assert.Equal("The heart is insufficient.", game.label_start.text);
		Assert.Equal("", game.countTexts_ngui.text);
	}

	[Fact]
	public void aHeartTheServerCannotTakeOrRefusesLeadsBackToTheStart()
	{
		GameManager.Instance.isStart = true;
		run();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
		// While the server is unreachable, the countdown must not start and the start panel stays
		// visible.
		run("look circle", "wait 3");
		Assert.Equal("", game.countTexts_ngui.text);
		Assert.True(game.startObj.activeSelf);
		HttpClient.DefaultProxy = new WebProxy(url);
		for (int i = 0; i < 5; i++) rankData("select=useHeart", "Number=1");
		// After the server is restored and the hearts are drained, waiting alone produces the
		// refusal message.
		run("wait 3");
		Assert.Equal("The heart is insufficient.", game.label_start.text);
		Assert.Equal("", game.countTexts_ngui.text);
	}

	[Fact]
	public void unreachableServerFillsNothingAndLeavesTheStartGaze()
	{
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
		GameManager.Instance.isStart = true;
		run("look circle", "wait 2");
		Assert.Equal("", game.label_listscore[0].text);
		Assert.Equal("The heart is insufficient.", game.label_start.text);
	}

	[Fact]
	public void payHeartOpensTheStore()
	{
		// The url is cleared so the assertion sees only the value this look sets.
		Application.url = null;
		run("look ball_payh_bg", "wait 2");
		Assert.StartsWith("market://details?id=", Application.url);
	}

	[Fact]
	public void lookingAtTheStarRaisesTheSpeedOnceAndMovesIt()
	{
		run();
		Vector3 before = game.hitCore.transform.position;
		run("look hitCore", "wait 0.1");
		// Looking at the star sets speed to 10 and its point to 1, and moves the star.
		Assert.Equal(10f, game.speed);
		Assert.Equal(1, game.hitCore.point);
		Assert.NotEqual(before, game.hitCore.transform.position);
	}

	[Fact]
	public void escapeAsksForTheTitleAndShowsTheBanner()
	{
		run();
		// command returns false for escape. The title level is requested and the banner is shown
		// again.
		Assert.False(host.command("key escape"));
		Assert.Equal("title_vr", Application.level);
		Assert.True(AdMobPlugin.bannerShown);
	}

	[Fact]
	public void aPaidPurchaseCreditsTheServersCoinsAndUnpaidNothing()
	{
		run();
		GoogleIAB.purchaseProduct("coins");
		run("wait 0.1");
		// An unpaid purchase adds nothing. The paid flag is on only for the second purchase, which
		// credits 300 coins and updates the coin label.
		Assert.Equal(0, saved.vrcoin);
		GoogleIAB.setPaidForTest(true);
		GoogleIAB.purchaseProduct("coins");
		GoogleIAB.setPaidForTest(false);
		run("wait 0.1");
		Assert.Equal(300, saved.vrcoin);
		Assert.Equal("300", game.vrMenu.label_coin.text);
	}
}
