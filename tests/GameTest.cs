using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the stand-in's scene and the game's statics: each starts from an empty scene,
/// a reset ScoreManager and no stored scores.
/// </summary>
public abstract class GameTest
{
	protected readonly ScoreManager sm = ScoreManager.GetInstance();

	protected GameTest()
	{
		CrowBehaviour.Strage(true);
		Engine.Clear();
		sm.listener = null;
		sm.Reset();
		PlayerPrefs.DeleteAll();
		Application.loadedLevelName = null;
		Application.quitRequested = false;
	}

	protected static void Frames(int count, float deltaTime = 1 / 60f)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame(deltaTime);
		}
	}

	/// <summary>Moves a component's own timestamp back instead of waiting, then runs a frame.</summary>
	protected static void Elapse(Component component, string field, int seconds)
	{
		var timestamp = component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
		timestamp.SetValue(component, ((DateTime)timestamp.GetValue(component)).AddSeconds(-seconds));
		Frames(1);
	}

	protected static int Count(string name) => Engine.scene.Count(g => g.name == name);
}
