/*
 * Exercises a ski jump from takeoff to the end screens by driving the game with scripted commands
 * such as touch, tap, look and wait, then reading the penguin, labels, panels and saved record.
 * Each test starts a run with ski and checks one outcome: jump distance, a failed jump, a push in
 * flight, scoring and saving, the below-ranking path, a failed ranking load, and the yes and no
 * branches after landing.
 */
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class PlayerTests : Game
{
	/// <summary>
	/// Returns the penguin's z position two seconds after the jump touch. The commands in
	/// beforeTheEdge run before that touch. host is cleared first because one test calls flight
	/// twice and compares the two distances.
	/// </summary>
	float flight(params string[] beforeTheEdge)
	{
		host = null;
		ski();
		run(beforeTheEdge);
		run("touch jump", "wait 2");
		return game.penguin.transform.position.z;
	}

	[Fact]
	public void aTouchInTheZoneJumpsFurther()
	{
		Assert.True(flight("touch jumpzone", "tap") > flight());
	}

	[Fact]
	public void aTouchBeforeTheZoneFailsTheJump()
	{
		ski();
		// The tap comes before the jumpzone touch, and this order is what fails the jump: the
		// score stays empty and the post panel never opens.
		run("tap", "touch jumpzone", "touch jump", "wait 1", "touch land", "wait 4.2");
		Assert.Equal("", game.text_score_ngui.text);
		Assert.True(game.endTargetObj.activeSelf);
		Assert.False(game.endPOSTObj.activeSelf);
	}

	[Fact]
	public void aTouchInFlightPushesForward()
	{
		ski();
		run("touch jump", "wait 0.5");
		Rigidbody body = game.penguin.GetComponent<Rigidbody>();
		float before = body.velocity.z;
		run("tap");
		// A tap half a second after takeoff must raise the forward velocity measured just before
		// it.
		Assert.True(body.velocity.z > before);
	}

	[Fact]
	public void landingScoresSavesAndAsksToPostARecord()
	{
		ski();
		run("touch jump", "wait 2", "touch land");
		float z = game.penguin.transform.position.z;
		// The score is z divided by 10, so a landing at z = 523.4 shows "52.34m", saves 52.34 as
		// the best score and adds (int)(523.4 / 14) = 37 money.
		Assert.Equal((z / 10).ToString("N2") + "m", game.text_score_ngui.text);
		Assert.Equal("Best !!", game.text_best_ngui.text);
		Assert.Equal(z / 10, saved.bestScore);
		Assert.Equal((int)(z / 14), saved.gamemoney);
		// The post panel is still hidden 4 seconds after landing and shown by 4.2 seconds.
		run("wait 4");
		Assert.False(game.endPOSTObj.activeSelf);
		run("wait 0.2");
		Assert.True(game.endPOSTObj.activeSelf);
	}

	[Fact]
	public void aScoreUnderTheTenthRowKeepsTheSavedBestAndShowsTheTargets()
	{
		// Ten rank rows scoring 999 put this jump below the tenth row, so the saved best of 500
		// stays and is shown as "500.00".
		for (int i = 0; i < 10; i++) rankData("select=setRank", "name=pro", "country=fi", "Number=9", "score=999");
		_Udid.ac._optionItems[0].bestScore = 500;
		_Udid.ac.save();
		ski();
		run("touch jump", "wait 2", "touch land", "wait 4.2");
		Assert.Equal("Score", game.text_best_ngui.text);
		Assert.Equal("500.00", game.label_best.text);
		Assert.True(game.endTargetObj.activeSelf);
		Assert.False(game.endPOSTObj.activeSelf);
	}

	[Fact]
	public void aLandingAfterAFailedRankingLoadStillScores()
	{
		run();
		GameManager.Instance.isStart = true;
		// A proxy on port 1 of the local host makes the ranking request fail. The real proxy is
		// restored before skiing, so only the load fails.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
		host = null;
		run();
		HttpClient.DefaultProxy = new WebProxy(url);
		ski();
		run("touch jump", "wait 2", "touch land", "wait 4.2");
		Assert.EndsWith("m", game.text_score_ngui.text);
		Assert.True(game.endTargetObj.activeSelf);
		Assert.False(game.endPOSTObj.activeSelf);
	}

	[Fact]
	public void yesAndPostSendTheScoreUnderTheServersNameAndHighlightItsRow()
	{
		ski();
		run("touch jump", "wait 2", "touch land", "wait 4.2", "look circle_yes", "wait 2");
		Assert.Equal("user1", game.label_listname[0].text);
		// The server-assigned name fills the top row in blue. After a post it also appears in the
		// second row.
		Assert.Equal(Color.blue, game.label_listname[0].color);
		Assert.True(game.endRankObj.activeSelf);
		run("look ball_post", "wait 2");
		Assert.Equal("user1", game.label_listname[1].text);
	}

	[Fact]
	public void noShowsTheTargetsWhoseRankListOpensClosesAndReplays()
	{
		ski();
		run("touch jump", "wait 2", "touch land", "wait 4.2", "look circle_no", "wait 2");
		Assert.False(game.endPOSTObj.activeSelf);
		Assert.True(game.endTargetObj.activeSelf);
		run("look circle_rank", "wait 2");
		Assert.True(game.endRankObj.activeSelf);
		run("look circle_back", "wait 2");
		Assert.False(game.endRankObj.activeSelf);
		main ended = game;
		run("look circle_replay", "wait 2");
		// Replay must build a new game object and leave the menu hidden.
		Assert.NotSame(ended, game);
		Assert.False(game.vrMenu.menuObj.activeSelf);
	}
}
