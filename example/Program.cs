// Example that plays the Unity engine's part with the stand-in in stubs/: it builds the objects that
// the menu and playSpace scenes would hold, runs the frames in real time and, once an egg has been
// laid, brings the player down onto it and delivers that collision as the engine's physics would.
using System;
using System.Threading;
using Belnenex;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The objects of the game's two scenes, with only the components the scripts use.</summary>
public static class Scenes
{
	public const float Frame = 1 / 60f;

	/// <summary>The menu, started: preference store, high and last score texts, launcher.</summary>
	public static Launcher Menu()
	{
		new GameObject("preferenceStore").AddComponent<PreferenceStore>();
		Add<HSBehaviour>("hiScore").gameObject.AddComponent<Text>();
		Add<ysBehaviour>("lastScore").gameObject.AddComponent<Text>();
		var launcher = Add<Launcher>("launcher");
		Engine.Frame(Frame);
		return launcher;
	}

	/// <summary>playSpace: HUD, player, ceiling, the assets the scripts load, and the first crow.</summary>
	public static void PlaySpace()
	{
		foreach (string name in new[] { "Score", "lifesLeft", "txtLevel" })
		{
			new GameObject(name).AddComponent<Text>();
		}
		Add<puntiScript>("HUD");
		Add<PlayerController>("4Taja").gameObject.AddComponent<Rigidbody2D>();
		var soffitto = Add<SoffittoBehaviour>("Soffitto");
		soffitto.IntervalloProduzionePillole = 3;
		soffitto.jumpPillTemplate = Template<JumpPillBehaviour>("JumpPill").gameObject;
		soffitto.speedPillTemplate = Template<SpeedPillBehaviour>("SpeedPill").gameObject;
		soffitto.crazyPillTemplate = Template<CrazyPillBehaviour>("CrazyPill").gameObject;
		soffitto.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		soffitto.transform.position = new Vector3(5, 5);

		var particelle = Template<ParticleSystemAutoDestroy>("Particelle").gameObject;
		particelle.AddComponent<ParticleSystem>();
		var uovo = Template<EggScript>("Uovo");
		uovo.particleTemplate = particelle;
		var corvo = Template<CrowBehaviour>("Corvo");
		corvo.gameObject.AddComponent<Animator>();
		corvo.danniCheSopporta = 2;
		corvo.eggTemplate = uovo.gameObject;
		corvo.particleTemplate = particelle;
		Engine.RegisterAsset("Corvo", corvo.gameObject);
		var dispenser = Template<PillDispenserBehaviour>("crazyFlyer");
		dispenser.gameObject.AddComponent<Animator>();
		dispenser.jumpPill = soffitto.jumpPillTemplate;
		dispenser.speedPill = soffitto.speedPillTemplate;
		dispenser.misteryPill = soffitto.crazyPillTemplate;
		Engine.RegisterAsset("crazyFlyer", dispenser.gameObject);
		Engine.RegisterAsset("Granata", Template<GranataBehaviour>("Granata").gameObject);
		EggScript.SpawnCrow();
	}

	public static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
	static T Template<T>(string name) where T : Component, new() => Engine.Template(name).AddComponent<T>();
}

static class Program
{
	static void Main(string[] args)
	{
		int seconds = args.Length > 0 ? int.Parse(args[0]) : 15;
		var launcher = Scenes.Menu();
		PrintScores();
		launcher.StartGame();
		Engine.Clear();
		Console.WriteLine("Loading " + Application.loadedLevelName);
		Scenes.PlaySpace();
		var player = GameObject.Find("4Taja");
		for (int frame = 1; frame <= seconds * 60; frame++)
		{
			// An egg found before the frame has been started by it, and can be broken.
			var egg = GameObject.Find("Uovo");
			Engine.Frame(Scenes.Frame);
			if (egg)
			{
				player.transform.position = new Vector3(egg.transform.position.x, egg.transform.position.y + 0.5f);
				player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
				Engine.Collide(egg, player);
			}
			if (frame % 60 == 0)
			{
				Console.WriteLine($"{frame / 60,3}s  Score {Scenes.TextOf("Score")}  Lives {Scenes.TextOf("lifesLeft")}  {Scenes.TextOf("txtLevel")}");
			}
			Thread.Sleep(1000 / 60);
		}
		Engine.Clear();
		launcher = Scenes.Menu();
		PrintScores();
		launcher.Quit();
		Console.WriteLine("Quit: " + Application.quitRequested);
	}

	static void PrintScores()
	{
		Console.WriteLine($"Menu  High score {Scenes.TextOf("hiScore")}  Last score {Scenes.TextOf("lastScore")}");
	}
}
