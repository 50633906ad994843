/*
 * xUnit tests drive the example's stage through Program.Run, Hit and Enter, then check UI
 * controls, PlayerPrefs, statics and captured console output. Several things are shared: the
 * stub's scene, clock, held keys and PlayerPrefs, the game's statics and the process-wide
 * Console.Out. For that reason parallel runs are turned off for the assembly. BuildStage resets
 * only the scene, Invokes and clock, so counters such as score, coins and level are compared with
 * what a test read at its start.
 */
using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's stage as the example plays it.
public class StageTests
{
	/// <summary>
	/// xUnit makes a new instance per test, so each test builds its own stage. BuildStage first
	/// unloads the one left by the previous test.
	/// </summary>
	readonly ThrowScript thrower = Program.BuildStage();

	/// <summary>
	/// Returns what act wrote to Console.Out, and restores the old writer even if act throws.
	/// Debug.LogError writes to Console.Error, so its output is not captured.
	/// </summary>
	static string Logged(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			act();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	static int ChartboostAdsAsked()
	{
		return GameObject.Find("ChartboostPersistentObject").GetComponent<ChartboostAds>().asked;
	}

	/// <summary>
	/// Runs 4.5 s of idle frames (288), then the same freeze and launch as Main.
	/// </summary>
	void Launch()
	{
		Program.Run(4.5f);
		thrower.setHeight();
		thrower.jumper();
	}

	[Fact]
	public void StagePlaysFromIntroThroughTheThrowToTheWinPanel()
	{
		int score = stageManager.score;
		Program.Run(4 + Program.step);
		Assert.True(thrower.upSlider.IsVisible);
		Assert.True(thrower.firstButton.IsVisible);
		thrower.setHeight();
		thrower.jumper();
		Vector3 velocity = thrower.fallGuyRoot.rigidbody.velocity;
		Assert.True(velocity.z < 0 && velocity.y > 0);
		Program.Run(0.25f);
		Program.Hit("Head", 20);
		Program.Run(0.25f);
		Assert.Equal("20", thrower.painCounter.Text);
		Program.Enter("Exit", GameObject.Find("Head"));
		Program.Run(1.5f);
		Assert.True(thrower.winPanel.IsVisible);
		Assert.Equal(1, thrower.winPanel.Opacity);
		// score is static and survives earlier tests, so it is compared with its value at the
		// test's start.
		Assert.Equal(score + 20, stageManager.score);
		Assert.Equal(1, ChartboostAdsAsked());
	}

	[Fact]
	public void PowerMeterRunsUpAndDownAndJumperLaunchesWithIt()
	{
		float perFrame = thrower.upSliderSpeed * Program.step;
		Program.Run(1);
		// Run(1) is 64 frames, and 64 × perFrame (15.625) = 1000, the upSliderSpeed the meter is
		// expected to show.
		Assert.Equal(thrower.upSliderSpeed, thrower.fwdPower);
		Program.Run(5);
		Assert.True(thrower.down);
		// Six seconds in, the meter has turned at 5000 and is falling. It is allowed up to two
		// frames' travel below the top.
		Assert.InRange(thrower.fwdPower, 5000 - 2 * perFrame, 5000);
		Program.Run(5);
		Assert.True(thrower.up);
		Assert.InRange(thrower.fwdPower, 0, 2 * perFrame);
		Program.Run(1);
		thrower.setHeight();
		float power = thrower.fwdPower;
		Program.Run(1);
		Assert.Equal(power, thrower.fwdPower);
		Assert.Equal(power, thrower.leftSlider.Value);
		Assert.Equal(thrower.upPower, thrower.upSlider.Value);
		string log = Logged(thrower.jumper);
		Vector3 velocity = thrower.fallGuyRoot.rigidbody.velocity;
		// Stub AddForce with mass 1 gives 0.02 × force, with z pointing back.
		Assert.Equal(-power * 0.02f, velocity.z);
		Assert.Equal(thrower.upPower * 0.02f, velocity.y);
		Assert.Contains("Sound throw", log);
		Assert.Contains("Sound press2", log);
	}

	[Fact]
	public void HardHitHurtsAndMarksThePartForHalfASecondAndSoftHitDoesNothing()
	{
		Launch();
		Program.Run(0.25f);
		PainManager painManager = GameObject.FindWithTag("PainManager").GetComponent<PainManager>();
		Material head = painManager.renderer.materials[0];
		// A hit at speed 7 leaves pain, hit effect, marking and sound untouched. A hit at 12 sets
		// all of them.
		string log = Logged(() => Program.Hit("Head", 7));
		Program.Run(0.25f);
		Assert.Equal("0", thrower.painCounter.Text);
		Assert.False(painManager.headIsOn);
		Assert.Null(GameObject.Find("HitEffect(Clone)"));
		Assert.DoesNotContain("Sound", log);
		log = Logged(() => Program.Hit("Head", 12));
		Assert.NotNull(GameObject.Find("HitEffect(Clone)"));
		Assert.Equal(Color.yellow, head.color);
		Assert.Contains("Sound smack", log);
		Program.Run(0.25f);
		Assert.True(painManager.headIsOn);
		Assert.Equal("12", thrower.painCounter.Text);
		Assert.Equal("12", thrower.painWIN_Counter.Text);
		Program.Run(0.25f);
		Assert.False(painManager.headIsOn);
		Assert.Equal(Color.white, head.color);
	}

	[Fact]
	public void PlayerInTheFailZoneEndsTheStageAndTheExitWinsNothingAfter()
	{
		Launch();
		Program.Run(0.25f);
		GameObject head = GameObject.Find("Head");
		// Has a Collider but the default "Untagged" tag, so failTrigger ignores it.
		GameObject crate = new GameObject("Crate");
		crate.AddComponent<Collider>();
		Program.Enter("FailZone", crate);
		Assert.False(thrower.hasFailed);
		Program.Hit("Head", 10);
		Program.Run(0.25f);
		Program.Enter("FailZone", head);
		// Pain added after failing does not reach the game-over counter, which keeps the 10 from
		// before.
		ThrowScript.addPain(30);
		Program.Run(1);
		Assert.Null(GameObject.Find("FallGuy"));
		Assert.True(thrower.goPanel.IsVisible);
		Assert.Equal(0.5f, thrower.goPanel.Opacity);
		Assert.Equal("10", thrower.painGO_Counter.Text);
		Assert.Equal(1, ChartboostAdsAsked());
		// Reaching the exit after a fail sets nothing, and no second ad follows.
		Program.Enter("Exit", head);
		Program.Run(1);
		Assert.False(thrower.goalReached);
		thrower.fallGuyRoot.rigidbody.velocity = new Vector3(0, 0, 0);
		Program.Run(5.5f);
		Assert.False(thrower.winPanel.IsVisible);
		Assert.Equal(1, ChartboostAdsAsked());
	}

	[Fact]
	public void ThrowThatStopsShortShowsSkipThenIsSkippedToTheWinPanel()
	{
		stageManager stage = GameObject.Find("Stage").GetComponent<stageManager>();
		int score = stageManager.score;
		Launch();
		thrower.fallGuyRoot.rigidbody.velocity = new Vector3(0, -2, -40);
		Assert.True(stage.throwStarted);
		// The skip button appears between 2.75 and 3 s after launch.
		Program.Run(2.75f);
		Assert.False(thrower.skipBtn.IsVisible);
		Program.Run(0.25f);
		Assert.True(thrower.skipBtn.IsVisible);
		Program.Hit("Chest", 9);
		thrower.fallGuyRoot.rigidbody.velocity = new Vector3(0, 0, 0);
		// With the body stopped, skipping comes between 4.75 and 5.25 s later.
		Program.Run(4.75f);
		Assert.False(stage.skipped);
		Program.Run(0.5f);
		Assert.True(stage.skipped);
		Assert.Equal(score + 9, stageManager.score);
		Assert.Equal(1, ChartboostAdsAsked());
		Program.Run(1);
		Assert.True(thrower.winPanel.IsVisible);
		Assert.Equal(1, thrower.winPanel.Opacity);
	}

	[Fact]
	public void HoldingNLoadsTheNextLevel()
	{
		int level = Application.loadedLevel;
		// Cleared in finally so that a failing run does not leave N held for later tests.
		Engine.heldKeys.Add(KeyCode.N);
		try
		{
			Program.Run(Program.step);
		}
		finally
		{
			Engine.heldKeys.Clear();
		}
		Assert.Equal(level + 1, Application.loadedLevel);
	}

	[Fact]
	public void ObstacleMessagesSetTheStageFlags()
	{
		Launch();
		foreach (string obstacle in new[] { "WBall", "Container", "Spade", "LunchBox", "Crate", "Lift" })
		{
			// The field name is the message name with its first letter lowered: "WBall" gives
			// "wBall". Each flag is cleared first, because statics carry over between tests.
			var flag = typeof(stageManager).GetField(char.ToLower(obstacle[0]) + obstacle.Substring(1));
			flag.SetValue(null, false);
			// SendMessage reaches only Chest's own components, where smack is the only game
			// script.
			GameObject.Find("Chest").SendMessage("messageLabel_" + obstacle);
			Assert.True((bool)flag.GetValue(null), obstacle);
		}
	}

	[Fact]
	public void GoogleStoreQueriesRefusesUnpaidCreditsAPurchaseAndLetsGoWhenDisabled()
	{
		// The first frame logs the stub's inventory answer: 0 purchases and all five ids.
		Assert.Contains("total purchases: 0, total skus: 5", Logged(() => Program.Run(Program.step)));
		GameObject iap = GameObject.Find("IAPPersistentObject");
		PlayerPrefs.SetInt("playerMadeAPurchase", 0);
		int coins = PlayerPrefs.GetInt("totalCoins");
		Assert.Contains("purchaseFailedEvent", Logged(() => iap.SendMessage("TryToConsumeProduct", "300cadecoins")));
		Assert.Equal(coins, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("playerMadeAPurchase"));
		// The stub never raises success, so the test invokes the handler the store object
		// subscribed.
		string log = Logged(() => GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "300cadecoins" }));
		Assert.Equal(coins + 300, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("playerMadeAPurchase"));
		Assert.Contains("banner", log);
		GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "50cadecoins" });
		Assert.Equal(coins + 300, PlayerPrefs.GetInt("totalCoins"));
		// Deactivating sends OnDisable, after which both success events are expected to be null.
		iap.SetActive(false);
		Assert.Null(GoogleIABManager.purchaseSucceededEvent);
		Assert.Null(AmazonIAPManager.purchaseSuccessfulEvent);
	}

	[Fact]
	public void AmazonStoreAsksForItemsFiveSecondsAfterStartAndCreditsAReceipt()
	{
		PlayerPrefs.SetString("appstore", "amazon");
		// Run(5) is 320 frames with no item request. The request comes in the next frame and lists
		// five items.
		Assert.DoesNotContain("itemDataRequestFinishedEvent", Logged(() => Program.Run(5)));
		Assert.Contains("avaiable items: 5", Logged(() => Program.Run(Program.step)));
		int coins = PlayerPrefs.GetInt("totalCoins");
		string log = Logged(() => GameObject.Find("IAPPersistentObject").SendMessage("TryToConsumeProduct", "1000cadecoins"));
		Assert.Contains("purchaseFailedEvent", log);
		Assert.Equal(coins, PlayerPrefs.GetInt("totalCoins"));
		AmazonIAPManager.purchaseSuccessfulEvent(new AmazonReceipt { sku = "1000cadecoins" });
		Assert.Equal(coins + 1000, PlayerPrefs.GetInt("totalCoins"));
	}

	[Fact]
	public void AppLovinAdIsAskedForOncePerRun()
	{
		// shown is static, so it is reset here and the first stage asks once. The second stage,
		// with a new ad object, asks none.
		appLovinScript.shown = false;
		Program.BuildStage();
		Program.Run(Program.step);
		Assert.Equal(1, GameObject.Find("ApplovinPersistentObject").GetComponent<AppLovinAds>().asked);
		Program.BuildStage();
		Program.Run(Program.step);
		Assert.Equal(0, GameObject.Find("ApplovinPersistentObject").GetComponent<AppLovinAds>().asked);
	}

	[Fact]
	public void PanelFaderFadesUpToOneAndDownToZero()
	{
		dfPanel panel = thrower.winPanel;
		// Opacity rises 1 per second from 0 and is clamped at 1 by the stub. panelOff lowers it at
		// the same rate, so 0.25 s gives 0.75.
		panel.SendMessage("panelOn");
		Program.Run(0.5f);
		Assert.Equal(0.5f, panel.Opacity);
		Program.Run(1);
		Assert.Equal(1, panel.Opacity);
		panel.SendMessage("panelOff");
		Program.Run(0.25f);
		Assert.Equal(0.75f, panel.Opacity);
		Program.Run(1);
		Assert.Equal(0, panel.Opacity);
	}

	[Fact]
	public void PassingCarMovesLeftTurnsOffAndDoesSoAgainWhenTurnedOn()
	{
		GameObject car = GameObject.Find("Car");
		Program.Run(1);
		// After 64 frames the car, which starts at x 0, has moved speed units left.
		Assert.Equal(-car.GetComponent<SimpleMove>().speed, car.transform.position.x);
		Program.Run(2);
		Assert.Null(GameObject.Find("Car"));
		// Turning the car back on keeps its position and runs the move again. It goes off again
		// between 2.75 and 3 s later.
		float x = car.transform.position.x;
		car.SetActive(true);
		Program.Run(2.75f);
		Assert.True(car.transform.position.x < x);
		Assert.NotNull(GameObject.Find("Car"));
		Program.Run(0.25f);
		Assert.Null(GameObject.Find("Car"));
	}

	[Fact]
	public void CarMaterialsTakeColoursFromThePalette()
	{
		carRandomiser car = GameObject.Find("Car").GetComponent<carRandomiser>();
		car.changeMat();
		Assert.Contains(car.carMats[0].color, car.colors);
		Assert.Contains(car.carMats[1].color, car.colors);
	}
}
