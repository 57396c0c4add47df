/*
 * Drives the scenes that Program.Register builds through Engine.Frame with scripted taps, back
 * presses and waits, then checks the scene name, object names, GUI.drawn lines, DataCenter.score
 * and console lines. Load must run first in each test: it resets the screen size and quit, sends
 * the console to this test's log, registers the scenes and plays the frame that builds the chosen
 * scene. Engine, GUI and DataCenter.score are static and shared, so the tests must not run in
 * parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes that example/ builds: one for each thing the game does, then the rules those rest on.
public class JobTests {
	StringWriter log = new();

	void Load (string scene, int width = 800, int height = 1280) {
		(Screen.width, Screen.height, Engine.quit) = (width, height, false);
		Console.SetOut(log);
		Program.Register();
		Application.LoadLevel(scene);
		Engine.Frame(Program.Step);
	}

	List<List<string>> Wait (float seconds) {
		var frames = new List<List<string>>();
		// Frames are S / Step rounded, so Wait(2.9F) plays 174 frames and Wait(Program.Step) plays
		// one; each frame's drawn lines are kept.
		for (int i = (int)MathF.Round(seconds / Program.Step); i > 0; i--) {
			Engine.Frame(Program.Step);
			frames.Add(GUI.drawn.ToList());
		}
		return frames;
	}

	void Tap (float x, float y) {
		// Y is counted from the top, as in Program, and the tap plays as one frame of its own.
		Engine.Frame(Program.Step, new Vector3(x, Screen.height - y, 0));
	}

	/// <summary>
	/// Spacing seconds pass before each of the ten taps on the target's centre; Break(0) taps on
	/// ten frames in a row.
	/// </summary>
	void Break (float spacing) {
		for (int i = 0; i < 10; i++) {
			Wait(spacing);
			Tap(400, 640);
		}
		Wait(Program.Step);
	}

	string[] Objects => Engine.objects.Select(o => o.name).ToArray();
	string[] Log => log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);

	[Fact]
	public void LogoLoadsHomeAfterThreeSeconds () {
		Load("Logo");
		Wait(2.9F);
		Assert.Equal("Logo", Engine.sceneName);
		Wait(0.2F);
		Assert.Equal("Home", Engine.sceneName);
	}

	[Fact]
	public void HomeAsksForAnAdPlaysMusicAndDrawsTheMenu () {
		Load("Home");
		Assert.Equal(new[] { "ad: YOUR_AD_APP_ID", "play: bg, looping" }, Log);
		Assert.Equal(new[] { "mainBg 0,0,800,1280", "gameTitle 272,96,256,128", "[playBtn] 220,670,326,329", "[adIcon] 0,0,256,256" }, GUI.drawn);
	}

	[Fact]
	public void PlayShowsLoadingAndLoadsGame () {
		Load("Home");
		Tap(380, 830);
		// The tap frame already draws the loading line, but the scene changes only on the next
		// frame, since LoadLevel just marks it pending.
		Assert.Equal("loading 250,810,346,70", GUI.drawn.Last());
		Wait(Program.Step);
		Assert.Equal("Game", Engine.sceneName);
	}

	[Fact]
	public void AdIconAsksForThePopupAd () {
		Load("Home");
		Tap(100, 100);
		Assert.Equal("ad: YOUR_POPUP_AD_ID", Log.Last());
	}

	[Fact]
	public void BackKeyShowsTheQuitPrompt () {
		Load("Home");
		Engine.Frame(Program.Step, back: true);
		Wait(Program.Step);
		Assert.Equal(new[] { "bgset 0,0,800,1280", "quitText 60,300,673,266", "[quitYes] 170,700,194,106", "[quitNo] 450,700,145,96" }, GUI.drawn);
		// 520, 750 lies in the quitNo rect, 450 to 595 across and 700 to 796 down; 260, 750 later
		// lies in quitYes.
		Tap(520, 750);
		Assert.Contains("[playBtn] 220,670,326,329", Wait(Program.Step)[0]);
		Assert.False(Engine.quit);
		Engine.Frame(Program.Step, back: true);
		Tap(260, 750);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void HudCountsDownAndItsButtonsLoadTheirScenes () {
		Load("Game");
		Assert.Equal(new[] { "blackpati 0,0,800,70", "clockIcon 10,-15,100,100", "hpIcon 700,-15,100,100", "[replayBtn] 630,230,180,180", "[homeBtn] 630,80,180,180", "\"10\" 90,5,64,64", "\"100\" 600,5,100,64", "\"0\" 175,5,400,64" }, GUI.drawn);
		Assert.Contains("\"9\" 90,5,64,64", Wait(1.5F).Last());
		Tap(400, 640);
		// 720, 320 is in replayBtn; the reloaded scene holds the four built objects again, without
		// the hit's effect clones.
		Tap(720, 320);
		Wait(Program.Step);
		Assert.Equal(new[] { "Main Camera", "DataCenter", "GUI", "Target" }, Objects);
		Tap(720, 170);
		Wait(Program.Step);
		Assert.Equal("Home", Engine.sceneName);
	}

	[Fact]
	public void TapOnTheTargetHitsIt () {
		Load("Game");
		Tap(400, 640);
		Assert.True(Engine.objects[3].GetComponent<Animation>().isPlaying);
		Assert.Equal(1000, DataCenter.score);
		Assert.Contains("\"   90\" 600,5,100,64", GUI.drawn);
		Assert.Equal(new[] { "Main Camera", "DataCenter", "GUI", "Target", "hitFX(Clone)", "scoreVFX(Clone)" }, Objects);
	}

	[Fact]
	public void TheTenthHitBreaksTheTarget () {
		Load("Game");
		for (int i = 0; i < 9; i++)
			Tap(400, 640);
		// The tenth tap at 450, 700 becomes 450, 580 from the bottom, still inside the 300 px box
		// round 400, 640; the explosion appears at that point and the ragdoll at the target's
		// position.
		Tap(450, 700);
		Assert.DoesNotContain("Target", Objects);
		var ragdoll = Engine.objects.Single(o => o.name == "ragdoll(Clone)");
		var explosion = Engine.objects.Single(o => o.name == "explosion(Clone)");
		Assert.Equal((400F, 640F), (ragdoll.transform.position.x, ragdoll.transform.position.y));
		Assert.Equal((450F, 580F), (explosion.transform.position.x, explosion.transform.position.y));
		// Wait(0.03F) and Wait(0.04F) each round to 2 frames, so the explosion outlives two frames
		// and is gone within four.
		Wait(0.03F);
		Assert.Contains("explosion(Clone)", Objects);
		Wait(0.04F);
		Assert.DoesNotContain("explosion(Clone)", Objects);
	}

	[Fact]
	public void LevelCompleteAddsBonusesOnceAndRatesHitSpeed () {
		Load("Game");
		Break(0.1F);
		var frames = Wait(1.3F);
		// 10 hits in 1.2 s; 8.82 s were left on the last hit, a started second counting whole.
		Assert.Equal(200000, DataCenter.score);
		Assert.Equal(new[] { "\"TIME BONUS: 90000\" 80,410,600,64", "\"BONUS: 100000\" 80,500,620,64", "\"HIT SPEED: 8.33 hits/sec!\" 120,590,620,64" }, GUI.drawn.Skip(7).Take(3));
		Assert.Equal(new[] { "[homeBtn] 280,760,128,128", "[replayBtn] 400,760,128,128" }, GUI.drawn.TakeLast(2));
		// 1.3 s is 78 frames, of which 38 to 40 show the rank title.
		Assert.InRange(frames.Count(f => f.Contains("playerTitle3 220,680,384,96")), 38, 40);
		Assert.Equal(new[] { "ad: YOUR_AD_APP_ID" }, Log);
	}

	[Fact]
	public void TimeOutFailsTheLevel () {
		Load("Game");
		Wait(10);
		Tap(400, 760);
		Wait(Program.Step);
		Assert.Equal(0, DataCenter.score);
		Assert.Equal(4, Engine.objects.Count);
		Assert.Equal(new[] { "\"0\" 90,5,64,64", "\"100\" 600,5,100,64", "\"0\" 175,5,400,64", "levelFailTitle 200,250,386,117", "levelFailTitle2 180,410,550,135", "[replayBtn] 320,530,128,128" }, GUI.drawn.Skip(3));
		Assert.Equal(new[] { "ad: YOUR_AD_APP_ID" }, Log);
	}

	[Fact]
	public void EffectsGoAfterThreeSeconds () {
		Load("Game");
		Tap(400, 640);
		Wait(2.9F);
		// Six objects are the four built ones plus the hitFX and scoreVFX clones.
		Assert.Equal(6, Engine.objects.Count);
		Wait(0.2F);
		Assert.Equal(4, Engine.objects.Count);
	}

	[Fact]
	public void ReplayAfterAFailStartsAFreshRound () {
		Load("Game");
		Tap(400, 640);
		Wait(10);
		// 384, 594 is in replayBtn, 320 to 448 across and 530 to 658 down.
		Tap(384, 594);
		Wait(Program.Step);
		Assert.Equal(new[] { "Main Camera", "DataCenter", "GUI", "Target" }, Objects);
		Assert.Equal(new[] { "\"10\" 90,5,64,64", "\"100\" 600,5,100,64", "\"0\" 175,5,400,64" }, GUI.drawn.Skip(5));
		Tap(400, 640);
		Assert.Equal(1000, DataCenter.score);
	}

	[Fact]
	public void TapsMeetButtonsScaledToTheScreen () {
		// Rects stay in the 800 by 1280 layout while taps are screen pixels, and Button divides
		// each tap by the GUI matrix scale: 150, 150 misses adIcon, and 191, 626 lands in playBtn.
		Load("Home", 400, 960);
		Assert.Contains("gameTitle 272,96,256,128", GUI.drawn);
		Tap(150, 150);
		Assert.DoesNotContain("ad: YOUR_POPUP_AD_ID", Log);
		Tap(191, 626);
		Wait(Program.Step);
		Assert.Equal("Game", Engine.sceneName);
	}

	[Theory]
	[InlineData(0.25F, "playerTitle1")]
	[InlineData(0.15F, "playerTitle2")]
	[InlineData(0.1F, "playerTitle3")]
	public void RankTitleFollowsHitSpeed (float spacing, string title) {
		Load("Game");
		Break(spacing);
		Assert.Equal(new[] { title }, Wait(0.7F).SelectMany(f => f).Where(l => l.StartsWith("playerTitle")).Distinct().Select(l => l.Split(' ')[0]));
	}

	[Fact]
	public void TapsOnNothingOrTheRagdollChangeNothing () {
		Load("Game");
		// 100, 1000 lies outside the target's box, so nothing appears.
		Tap(100, 1000);
		Assert.Equal(4, Engine.objects.Count);
		Break(0);
		Wait(0.1F);
		var (objects, score) = (Objects, DataCenter.score);
		// This tap lands on the ragdoll clone's 300 by 300 box at the target's old place, yet it
		// changes neither the objects nor the score.
		Tap(400, 640);
		Assert.Equal(objects, Objects);
		Assert.Equal(score, DataCenter.score);
	}
}
