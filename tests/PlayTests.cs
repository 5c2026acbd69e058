/*
 * Drives the playSpace scene frame by frame and checks the crows, eggs, pill dispenser, ceiling,
 * warning and particles. Rather than wait in real time, tests call Elapse to push a component's
 * private DateTime back by whole seconds and then run one frame, or SetField to set a private
 * field outright. An object created during a frame is started only in the next one, so tests often
 * run an extra frame before using a new object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Belnenex;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	readonly CrowBehaviour crow;

	/// <summary>
	/// One frame starts the scene, including the first crow that PlaySpace spawns.
	/// </summary>
	public PlayTests()
	{
		Scenes.PlaySpace();
		Frames(1);
		crow = GameObject.Find("Corvo").GetComponent<CrowBehaviour>();
	}

	/// <summary>
	/// Find searches only active scene objects, so templates never match.
	/// </summary>
	static T Live<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static int Pills() => Count("JumpPill") + Count("SpeedPill") + Count("CrazyPill");
	static void SetField(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

	/// <summary>
	/// The crow's egg timer is pushed 11 s back, the newest Uovo is taken, and one more frame
	/// starts it.
	/// </summary>
	EggScript LayEgg()
	{
		Elapse(crow, "lastEggSpawnTime", 11);
		var egg = Engine.scene.Last(g => g.name == "Uovo").GetComponent<EggScript>();
		Frames(1);
		return egg;
	}

	[Fact]
	public void CrowPatrolsBetweenItsBoundsAtItsHeight()
	{
		// A fresh copy of the registered crow at (5, 4), not yet started.
		var patrol = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Corvo", typeof(GameObject)), new Vector3(5, 4), Quaternion.identity)).GetComponent<CrowBehaviour>();
		Frames(1);
		float height = patrol.getYCoord();
		var xs = new List<float>();
		for (int i = 0; i < 1800; i++)
		{
			Frames(1);
			xs.Add(patrol.transform.position.x);
			Assert.Equal(height, patrol.transform.position.y);
		}
		// 1800 frames are 30 s; x must reach about 9.5, then fall back to about 0.5 after that
		// peak.
		Assert.InRange(xs.Max(), 9.5f, 9.52f);
		Assert.InRange(xs.Skip(xs.IndexOf(xs.Max())).Min(), 0.48f, 0.5f);
	}

	[Fact]
	public void CrowLaysAnEggEveryTenSeconds()
	{
		Elapse(crow, "lastEggSpawnTime", 9);
		Assert.Equal(0, Count("Uovo"));
		LayEgg();
		Frames(1);
		Assert.Equal(1, Count("Uovo"));
	}

	[Fact]
	public void PauseFreezesCrowsAndEggs()
	{
		var egg = LayEgg();
		// With pause on, timers already 11 s and 31 s overdue change nothing over 30 frames.
		sm.SetIsInPause(true);
		var position = crow.transform.position;
		Elapse(crow, "lastEggSpawnTime", 11);
		Elapse(egg, "bornTime", 31);
		Frames(30);
		Assert.Equal(position, crow.transform.position);
		Assert.Equal(1, Count("Uovo"));
		Assert.Equal(1, Count("Corvo"));
	}

	[Fact]
	public void CrowHitScoresAndTheLastKillStartsTheNextLevel()
	{
		crow.ManageColpiRicevuti();
		Assert.Equal(750, sm.GetScore());
		Assert.True(crow.gameObject);
		// The crow takes two hits: the first adds 750, the second adds 1500 more and destroys it.
		crow.ManageColpiRicevuti();
		Assert.Equal(2250, sm.GetScore());
		Assert.False(crow.gameObject);
		Assert.Equal(1, Count("Particelle"));
		Assert.Equal("L:2", Scenes.TextOf("txtLevel"));
		Assert.Equal(3, Count("crazyFlyer"));
		Assert.Equal(1, Count("Corvo"));
	}

	[Fact]
	public void FallingCrowFallsOnlyAboveLevelThreeAndLandsFaster()
	{
		// Marked as falling and 11 s old: at level 3, 200 frames leave it in the air, while at
		// level 4 it lands.
		SetField(crow, "isCaduco", true);
		Elapse(crow, "bornTime", 11);
		sm.NextLevel();
		sm.NextLevel();
		Frames(200);
		Assert.False(crow.getIsOnTheGround());
		sm.NextLevel();
		Frames(200);
		Assert.True(crow.getIsOnTheGround());
		Assert.True(crow.transform.position.y <= 0.091f);
		Assert.Equal(2, Count("Corvo"));
		float x = crow.transform.position.x;
		Frames(1);
		// On the ground x moves 0.0275 per frame, 1.65 units a second at 60 frames.
		Assert.Equal(0.0275, Math.Abs(crow.transform.position.x - x), 0.0001);
	}

	[Fact]
	public void CensusCountsFlyingCrowsAndStrageKeepsTheLastOrNone()
	{
		EggScript.SpawnCrow();
		EggScript.SpawnCrow();
		Frames(1);
		var last = Engine.scene.Last(g => g.name == "Corvo");
		Assert.Equal(3, crow.GetCrows());
		// A crow on the ground drops out of the count, from 3 to 2.
		SetField(crow, "IsOnTheGround", true);
		Assert.Equal(2, crow.GetCrows());
		CrowBehaviour.Strage();
		Assert.Equal(1, crow.GetCrows());
		Assert.True(last);
		CrowBehaviour.Strage(true);
		Assert.Equal(0, crow.GetCrows());
	}

	[Fact]
	public void WeightedDrawsFollowTheCumulativeWeights()
	{
		// Values go straight in, so the letters fix each boundary: 49.9 against 50 for the crow,
		// and 39.9, 40, 90 and 100 for the dispenser.
		Assert.Equal(new[] { "N", "S", "N" }, new double[] { 49.9, 50, 100 }.Select(crow.EstraiConProbabilita));
		crow.SpawnCraziest();
		Frames(1);
		var dispenser = Live<PillDispenserBehaviour>("crazyFlyer");
		Assert.Equal(new[] { "J", "S", "C", "J" }, new double[] { 39.9, 40, 90, 100 }.Select(dispenser.EstraiConProbabilita));
	}

	[Fact]
	public void EggBreaksOnlyUnderAPlayerComingDown()
	{
		var egg = LayEgg();
		var player = GameObject.Find("4Taja");
		player.GetComponent<PlayerController>().energia = 10;
		// Two half-second frames pass one second, but the velocity is still zero, so the player is
		// not coming down and the first collision leaves the egg.
		Frames(2, 0.5f);
		Engine.Collide(egg.gameObject, player);
		Assert.True(egg.gameObject);
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
		Engine.Collide(egg.gameObject, player);
		Assert.False(egg.gameObject);
		// Breaking scores 349 and brings energy from 10 back to the maximum of 100.
		Assert.Equal(349, sm.GetScore());
		Assert.Equal(1, Count("Particelle"));
		Assert.Equal(100, player.GetComponent<PlayerController>().energia);
	}

	[Fact]
	public void EggHatchesIntoACrowAfterThirtySeconds()
	{
		// 31 s after laying, the egg is gone and a new crow sits between heights 3 and 4.5.
		Elapse(LayEgg(), "bornTime", 31);
		Assert.Equal(0, Count("Uovo"));
		var hatched = Engine.scene.Last(g => g.name == "Corvo");
		Assert.NotSame(crow.gameObject, hatched);
		Assert.InRange(hatched.transform.position.y, 3, 4.5f);
	}

	[Fact]
	public void EggStrageKeepsTheLastEgg()
	{
		LayEgg();
		LayEgg();
		var last = LayEgg();
		EggScript.Strage();
		Assert.Equal(1, Count("Uovo"));
		Assert.True(last.gameObject);
	}

	[Fact]
	public void DispenserDropsPillsOnItsIntervalFliesAndGoes()
	{
		crow.SpawnCraziest();
		Frames(1);
		var dispenser = Live<PillDispenserBehaviour>("crazyFlyer");
		// At level 1, 4 s drops nothing and 6 s drops one pill; at level 5, 4 s is enough.
		Elapse(dispenser, "lastPillReleasedTime", 4);
		Assert.Equal(0, Pills());
		Elapse(dispenser, "lastPillReleasedTime", 6);
		Assert.Equal(1, Pills());
		for (int i = 0; i < 4; i++)
		{
			sm.NextLevel();
		}
		Elapse(dispenser, "lastPillReleasedTime", 4);
		Assert.Equal(2, Pills());
		var xs = new List<float>();
		// 60 frames of 0.5 s are 30 s of flight: x peaks between 9.5 and 9.9, then comes back near
		// 0.
		for (int i = 0; i < 60; i++)
		{
			Frames(1, 0.5f);
			xs.Add(dispenser.transform.position.x);
		}
		Assert.InRange(xs.Max(), 9.5f, 9.9f);
		Assert.InRange(xs.Skip(xs.IndexOf(xs.Max())).Min(), -0.3f, 0.1f);
		Elapse(dispenser, "bornTime", 31);
		Assert.False(dispenser.gameObject);
	}

	[Fact]
	public void CeilingReleasesOnePillAtATime()
	{
		var ceiling = Live<SoffittoBehaviour>("Soffitto");
		// One pill at a time: a second one waits for ConsumaPillola, even after another 4 s.
		Elapse(ceiling, "lastPillTime", 4);
		Assert.Equal(1, Pills());
		Elapse(ceiling, "lastPillTime", 4);
		Assert.Equal(1, Pills());
		ceiling.ConsumaPillola();
		Frames(1);
		Assert.Equal(2, Pills());
	}

	[Fact]
	public void CeilingFallsWhenTheCollapseIsFlagged()
	{
		var body = Live<Rigidbody2D>("Soffitto");
		Frames(1);
		Assert.True(body.isKinematic);
		sm.SetStaCrollandoSoffitto(true);
		Frames(1);
		Assert.False(body.isKinematic);
	}

	[Fact]
	public void WarningShowsForEightSecondsOrUntilHidden()
	{
		GranataBehaviour.MostraGranata();
		Frames(1);
		var warning = Live<GranataBehaviour>("Granata");
		Assert.Equal((3.4f, 4.2f), (warning.transform.position.x, warning.transform.position.y));
		// 9 s past bornTime the warning is gone; SetVisible(false) removes it from Find at once.
		Elapse(warning, "bornTime", 9);
		Assert.False(warning.gameObject);
		GranataBehaviour.MostraGranata();
		Frames(1);
		Live<GranataBehaviour>("Granata").SetVisible(false);
		Assert.Null(GameObject.Find("Granata"));
	}

	[Fact]
	public void ParticlesGoWhenTheirSystemHasFinished()
	{
		var particles = (GameObject)UnityEngine.Object.Instantiate(crow.particleTemplate, new Vector3(1, 1), Quaternion.identity);
		// The copy's ParticleSystem gains 1/60 s a frame against a 1 s duration: it is alive after
		// 59 frames, and three more take it past.
		Frames(59);
		Assert.True(particles);
		Frames(3);
		Assert.False(particles);
	}
}
