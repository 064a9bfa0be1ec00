/*
 * Tests that drive the example's scene. xUnit makes a new GameTests for each test, so the
 * constructor gives every test its own empty preferences file and a freshly laid out scene. Most
 * tests send the same typed commands the example reads, through Example.Run. A few step Host.Frame
 * directly when they need to watch single frames. All checks read objects back from Host.scene by
 * name, so they depend on the names Example.Layout gives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of shared/DESIGN.md, then the rules they rest on. Each lays the example's scene out
/// afresh with saved choices of its own, and plays it as the example does.
/// </summary>
public class GameTests {

	public GameTests () {
		// GetTempFileName makes a new empty file, so saved choices start empty, and Layout reads
		// this variable through Host.Clear.
		Environment.SetEnvironmentVariable ("PLAYERPREFS", Path.GetTempFileName ());
		Example.Layout ();
	}

	/// <summary>
	/// Each output ends in a newline, which the check for a trailing "\nquit\n" relies on.
	/// </summary>
	static string Run (params string[] commands) {
		string output = "";
		foreach (string command in commands) {
			output += Example.Run (command) + "\n";
		}
		return output;
	}

	/// <summary>
	/// Only active objects are found; an inactive one gives null, which reads as false.
	/// </summary>
	static GameObject Find (string name) {
		return GameObject.Find (name);
	}

	static Color ColorOf (string name) {
		return Find (name).GetComponent<Renderer> ().material.color;
	}

	static string TextOf (string name) {
		return Find (name).GetComponent<Text> ().text;
	}

	static string Target () {
		return Find ("Main Camera").GetComponent<CameraSlider> ().target.name;
	}

	/// <summary>
	/// Vector3 equality allows a distance of up to 1e-5.
	/// </summary>
	static bool At (string name, string place) {
		return Find (name).transform.position == Find (place).transform.position;
	}

	static int Plays () {
		int plays = 0;
		foreach (GameObject g in Host.scene) {
			plays += g.GetComponent<AudioSource> () ? g.GetComponent<AudioSource> ().plays : 0;
		}
		return plays;
	}

	/// <summary>
	/// The tiles of that name whose colour is (or is not) Main Cube's, numbered as the example counts them.
	/// </summary>
	static List<int> Tiles (bool matching, string name = "Tile(Clone)", string cube = "Main Cube") {
		// All objects of that name are counted, active or not, so these numbers match Named's only
		// while every tile is active. Colours are compared exactly.
		List<GameObject> tiles = Host.scene.FindAll (g => g.name == name);
		List<int> found = new List<int> ();
		for (int i = 0; i < tiles.Count; i++) {
			if ((tiles [i].GetComponent<Renderer> ().material.color == ColorOf (cube)) == matching) {
				found.Add (i + 1);
			}
		}
		return found;
	}

	static GameObject Tile (int number) {
		return Host.scene.FindAll (g => g.name == "Tile(Clone)") [number - 1];
	}

	static string ClickMatching () {
		// Assert.Single fails the test unless exactly one tile matches.
		return Run ("click Tile(Clone) " + Assert.Single (Tiles (true)));
	}

	static string ClickWrong () {
		// Takes the first tile that does not match; it fails if every tile matches.
		return Run ("click Tile(Clone) " + Tiles (false) [0]);
	}

	[Fact]
	public void MenuShowsItsCubeFingerHiScoreAndMusicChoice () {
		Assert.Equal ("Main Layer", Target ());
		Assert.NotEqual (new Color (1, 1, 1, 1), ColorOf ("Main Layer Cube"));
		Assert.NotNull (Find ("Main Layer Finger 1").GetComponent<SpriteRenderer> ().sprite);
		Assert.NotNull (Find ("Main Layer Finger 2").GetComponent<SpriteRenderer> ().sprite);
		Assert.Equal ("hiscore: <b>0</b>", TextOf ("HiScore"));
		Assert.True (Find ("Music On") && !Find ("Music Off"));
		Assert.True (Find ("Splash"));
		// 0.2 s is 12 frames.
		Run ("wait 0.2");
		Assert.False (Find ("Splash"));
	}

	[Fact]
	public void MusicTurnsOffAndOnAndIsKept () {
		Assert.EndsWith ("sounds: Click Audio 1\n", Run ("click Music"));
		Assert.True (Find ("Music Off") && !Find ("Music On"));
		// Layout reads the same temp file again, so the Music Off choice is still there.
		Example.Layout ();
		Assert.True (Find ("Music Off") && !Find ("Music On"));
		Run ("click Help", "wait 2", "click Close Help", "click Play", "wait 1.5");
		ClickMatching ();
		Run ("wait 1");
		ClickWrong ();
		Run ("wait 1", "click Replay");
		// With music off, no source played through the help, a match, a miss and a replay.
		Assert.Equal (0, Plays ());
		Run ("click Music");
		Assert.True (Find ("Music On") && !Find ("Music Off"));
		Example.Layout ();
		Assert.True (Find ("Music On") && !Find ("Music Off"));
	}

	[Fact]
	public void HelpPointerGoesTileToTileAndCloseHelpGoesBack () {
		Color menu = ColorOf ("Main Layer Cube");
		Run ("click Help");
		Assert.Equal ("Help Layer", Target ());
		MoveToTarget pointer = Find ("Help Finger Point").GetComponent<MoveToTarget> ();
		AudioSource sound = Find ("Help Cube").GetComponent<AudioSource> ();
		Transform target = pointer.target;
		int moves = 0;
		// Gives up after 600 frames, i.e. 10 s, or stops after four moves of the pointer. Each
		// move is checked as it happens.
		for (int frame = 0; frame < 600 && moves < 4; frame++) {
			int plays = sound.plays;
			Host.Frame ();
			if (pointer.target != target) {
				target = pointer.target;
				moves++;
				Assert.Equal (ColorOf ("Help Cube"), target.GetComponent<Renderer> ().material.color);
				Assert.Single (Tiles (true, "Help Tile(Clone)", "Help Cube"));
				Assert.Equal (plays + 1, sound.plays);
				Assert.NotNull (Find ("Help Finger 2").GetComponent<SpriteRenderer> ().sprite);
			}
		}
		Assert.Equal (4, moves);
		Run ("click Close Help", "wait 2");
		Assert.Equal ("Main Layer", Target ());
		Assert.NotEqual (menu, ColorOf ("Main Layer Cube"));
		Assert.True (At ("Help Finger Point", "Help Finger Start"));
	}

	[Fact]
	public void PickingTheMatchingTileScoresAndDrawsANewRound () {
		Run ("click Play", "wait 1.5");
		Assert.Equal ("Play Layer", Target ());
		Assert.Equal ("0", TextOf ("Play Score"));
		Color before = ColorOf ("Main Cube");
		ClickMatching ();
		Assert.True (Find ("Finger").transform.localScale.x < 1);
		// "wait 1" is 60 frames, during which Main Cube plays once.
		Assert.Contains ("Main Cube 1", Run ("wait 1"));
		Assert.Equal (1, Find ("Finger").transform.localScale.x, 4);
		Assert.Equal ("1", TextOf ("Play Score"));
		Assert.NotEqual (before, ColorOf ("Main Cube"));
		Assert.Single (Tiles (true));
	}

	[Fact]
	public void MissingShowsTheLossKeepsTheBestAndReplaysOrGoesBack () {
		Run ("click Play", "wait 1.5");
		ClickMatching ();
		Run ("wait 1");
		Color missed = ColorOf ("Main Cube");
		int slides = Find ("Slide Audio").GetComponent<AudioSource> ().plays;
		ClickWrong ();
		Run ("wait 1.5");
		Assert.Equal ("Loose Layer", Target ());
		Assert.Equal (1, Find ("Loose Audio").GetComponent<AudioSource> ().plays);
		Assert.Equal (slides + 1, Find ("Slide Audio").GetComponent<AudioSource> ().plays);
		Assert.Equal ("1", TextOf ("Loose Score"));
		Assert.Equal (missed, ColorOf ("Loose Cube"));
		Assert.Equal (missed, ColorOf ("Blot Cube"));
		SpriteRenderer played = Find ("Finger 2").GetComponent<SpriteRenderer> ();
		SpriteRenderer shown = Find ("Loose Finger 2").GetComponent<SpriteRenderer> ();
		Assert.Same (Find ("Finger 1").GetComponent<SpriteRenderer> ().sprite, Find ("Loose Finger 1").GetComponent<SpriteRenderer> ().sprite);
		Assert.Same (played.sprite, shown.sprite);
		Assert.Equal (played.color, shown.color);
		Assert.True (At ("Blot", "Blot Place") && At ("Loose Finger", "Loose Finger Place"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Score"));

		Run ("click Replay", "wait 1.5");
		Assert.Equal ("Play Layer", Target ());
		Assert.Equal ("0", TextOf ("Play Score"));
		Assert.True (At ("Blot", "Blot Start") && At ("Loose Finger", "Loose Finger Start"));
		ClickWrong ();
		Run ("wait 1.5");
		// A second miss, at score 0, leaves the saved best at 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("Score"));

		Color menu = ColorOf ("Main Layer Cube");
		Run ("click Back to Main", "wait 1.5");
		Assert.Equal ("Main Layer", Target ());
		Assert.NotEqual (menu, ColorOf ("Main Layer Cube"));
		Example.Layout ();
		// A new Layout reads the best score back from the file.
		Assert.Equal ("hiscore: <b>1</b>", TextOf ("HiScore"));
	}

	[Fact]
	public void SkipHintSendsThePointerToTheMatchAndLowersTheScore () {
		Run ("click Play", "wait 1.5");
		ClickMatching ();
		Run ("wait 1");
		MoveToTarget hint = Find ("Skip Level").GetComponent<MoveToTarget> ();
		// One second after a match the hint still sits at its start, and 1.5 s later it has moved
		// to Skip Place.
		Assert.Equal ("Skip Start", hint.target.name);
		Run ("wait 1.5");
		Assert.Equal ("Skip Place", hint.target.name);
		Color before = ColorOf ("Main Cube");
		GameObject match = Tile (Assert.Single (Tiles (true)));
		Run ("click Skip Level");
		Assert.Same (match.transform, Find ("Finger Point").GetComponent<MoveToTarget> ().target);
		Run ("wait 2");
		// The skip takes the score from 1 down to 0.
		Assert.Equal ("0", TextOf ("Play Score"));
		Assert.NotEqual (before, ColorOf ("Main Cube"));
		Assert.True (At ("Skip Level", "Skip Start"));
		before = ColorOf ("Main Cube");
		Run ("wait 2.5", "click Skip Level", "wait 2");
		// A skip at score 0 leaves the score at 0.
		Assert.Equal ("0", TextOf ("Play Score"));
		Assert.NotEqual (before, ColorOf ("Main Cube"));
	}

	[Fact]
	public void EscapeBacksOutOfEachScreenAndQuitsFromTheMenu () {
		// Escape leads from help to the menu, from play to the loss screen, from there to the
		// menu, and from the menu it quits.
		Run ("click Help", "wait 1", "key Escape", "wait 1.5");
		Assert.Equal ("Main Layer", Target ());
		Run ("click Play", "wait 1.5", "key Escape", "wait 1.5");
		Assert.Equal ("Loose Layer", Target ());
		Run ("key Escape", "wait 1.5");
		Assert.Equal ("Main Layer", Target ());
		Assert.False (Host.quit);
		Assert.EndsWith ("\nquit\n", Run ("key Escape"));
	}

	[Fact]
	public void PressGrowsAButtonOrTileUntilRelease () {
		Run ("press Play");
		// A press adds 0.05 to the scale rather than multiplying it: Play goes from 1 to 1.05, and
		// a tile from 1.5 to 1.55, where 1.05 times 1.5 would give 1.575.
		Assert.Equal (1.05f, Find ("Play").transform.localScale.x, 4);
		Run ("release");
		Assert.Equal (1, Find ("Play").transform.localScale.x, 4);
		Run ("wait 1.5", "press Tile(Clone) " + Tiles (false) [0]);
		Assert.Equal (1.55f, Tile (Tiles (false) [0]).transform.localScale.x, 4);
		Run ("release");
		Assert.Equal (1.5f, Tile (Tiles (false) [0]).transform.localScale.x, 4);
	}

	[Fact]
	public void DecoysComeCloserFromTenPoints () {
		Run ("click Play", "wait 1.5");
		for (int score = 0; score < 13; score++) {
			Color cube = ColorOf ("Main Cube");
			foreach (int tile in Tiles (false)) {
				Color decoy = Tile (tile).GetComponent<Renderer> ().material.color;
				foreach (float offset in new float[] { decoy.r - cube.r, decoy.g - cube.g, decoy.b - cube.b }) {
					// Before score 10 each channel of a decoy is 0.1 to 0.5 away from the cube's
					// colour, and from score 10 on it is 0.1 to 0.4 away. The 1e-5 allows for
					// float rounding.
					Assert.InRange (Math.Abs (offset), 0.1f - 1e-5f, (score < 10 ? 0.5f : 0.4f) + 1e-5f);
				}
			}
			ClickMatching ();
			Run ("wait 0.5");
		}
	}

	[Fact]
	public void FingerNeverRepeatsItsPairAndShowsEveryTint () {
		SpriteRenderer layer = Find ("Main Layer Finger 2").GetComponent<SpriteRenderer> ();
		HashSet<Color> tints = new HashSet<Color> ();
		for (int i = 0; i < 100; i++) {
			Sprite last = layer.sprite;
			// Close Help is active on the menu, so each click can go through Named.
			Run ("click Close Help");
			Assert.NotSame (last, layer.sprite);
			tints.Add (layer.color);
		}
		// After 100 clicks, each of the five tints set in Finger has been seen.
		Assert.Equal (5, tints.Count);
	}
}
