/*
 * Checks the menu scene and the playSpace HUD against the shared ScoreManager: starting or
 * restarting resets it and asks for "playSpace", quitting sets quitRequested, and the texts follow
 * the stored scores.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void StartGameResetsTheManagerAndAsksForPlaySpace()
	{
		var launcher = Scenes.Menu();
		sm.AddPoints(500);
		sm.SetIsInPause(true);
		launcher.StartGame();
		Assert.Equal((0, 3, 1, false), (sm.GetScore(), sm.GetLifes(), sm.GetLevel(), sm.getIsInPause()));
		Assert.Equal("playSpace", Application.loadedLevelName);
	}

	[Fact]
	public void ReStartGameShowsTheReadyAdAndLoadsTheLevel()
	{
		var launcher = Scenes.Menu();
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
		Scenes.Menu().Quit();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void HighScoreTextKeepsTheBestGame()
	{
		// 500 becomes the high score; after Reset, 200 is stored only as the last score, since it
		// does not beat 500.
		sm.AddPoints(500);
		sm.Reset();
		sm.AddPoints(200);
		Scenes.Menu();
		Assert.Equal("500", Scenes.TextOf("hiScore"));
	}

	[Fact]
	public void LastScoreTextShowsTheLatestGame()
	{
		sm.AddPoints(500);
		sm.Reset();
		sm.AddPoints(200);
		Scenes.Menu();
		Assert.Equal("200", Scenes.TextOf("lastScore"));
	}

	[Fact]
	public void HudIsDrawnAtStartAndRedrawnOnEachChange()
	{
		Scenes.PlaySpace();
		Frames(1);
		Assert.Equal(("0", "3", "L:1"), (Scenes.TextOf("Score"), Scenes.TextOf("lifesLeft"), Scenes.TextOf("txtLevel")));
		// No frame runs between these calls, so each text must change inside AddPoints or
		// NextLevel itself, through the manager's listener.
		sm.AddPoints(750);
		Assert.Equal("750", Scenes.TextOf("Score"));
		sm.NextLevel();
		Assert.Equal("L:2", Scenes.TextOf("txtLevel"));
	}
}
