using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	Launcher MenuStarted()
	{
		new GameObject("preferenceStore").AddComponent<PreferenceStore>();
		var hiScore = new GameObject("hiScore");
		hiScore.AddComponent<Text>();
		hiScore.AddComponent<HSBehaviour>();
		var lastScore = new GameObject("lastScore");
		lastScore.AddComponent<Text>();
		lastScore.AddComponent<ysBehaviour>();
		var launcher = new GameObject("launcher").AddComponent<Launcher>();
		Frames(1);
		return launcher;
	}

	[Fact]
	public void StartGameResetsTheManagerAndAsksForPlaySpace()
	{
		var launcher = MenuStarted();
		sm.AddPoints(500);
		sm.SetIsInPause(true);
		launcher.StartGame();
		Assert.Equal((0, 3, 1, false), (sm.GetScore(), sm.GetLifes(), sm.GetLevel(), sm.getIsInPause()));
		Assert.Equal("playSpace", Application.loadedLevelName);
	}

	[Fact]
	public void ReStartGameShowsTheReadyAdAndLoadsTheLevel()
	{
		var launcher = MenuStarted();
		sm.AddPoints(500);
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			launcher.ReStartGame();
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("Advertisement shown", output.ToString());
		Assert.Equal(0, sm.GetScore());
		Assert.Equal("playSpace", Application.loadedLevelName);
	}

	[Fact]
	public void QuitEndsTheApplication()
	{
		Application.quitRequested = false;
		MenuStarted().Quit();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void HighScoreTextKeepsTheBestGame()
	{
		sm.AddPoints(500);
		sm.Reset();
		sm.AddPoints(200);
		MenuStarted();
		Assert.Equal("500", TextOf("hiScore"));
	}

	[Fact]
	public void LastScoreTextShowsTheLatestGame()
	{
		sm.AddPoints(500);
		sm.Reset();
		sm.AddPoints(200);
		MenuStarted();
		Assert.Equal("200", TextOf("lastScore"));
	}

	[Fact]
	public void HudIsDrawnAtStartAndRedrawnOnEachChange()
	{
		foreach (string name in new[] { "Score", "lifesLeft", "txtLevel" })
		{
			new GameObject(name).AddComponent<Text>();
		}
		new GameObject("HUD").AddComponent<puntiScript>();
		Frames(1);
		Assert.Equal(("0", "3", "L:1"), (TextOf("Score"), TextOf("lifesLeft"), TextOf("txtLevel")));
		sm.AddPoints(750);
		Assert.Equal("750", TextOf("Score"));
	}
}
