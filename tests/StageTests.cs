using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's stage as the example plays it.
public class StageTests
{
	readonly ThrowScript thrower = Program.BuildStage();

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
		Assert.Equal(score + 20, stageManager.score);
		Assert.Equal(1, ChartboostAdsAsked());
	}
}
