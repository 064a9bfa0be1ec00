// The start. It does the Unity engine's part on the engine's stand-in: it lays out, in code, the objects
// the scripts are wired to (there is no Unity scene file), runs the frames, and turns typed commands into
// mouse clicks and the Escape key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the scene between commands: Layout rebuilds it on Host, and Run and Main drive it. The two
/// static fields below are shared by both and are reset by every Layout, so the tests can call
/// Layout and Run directly without going through Main.
/// </summary>
public static class Example {

	/// <summary>
	/// Every Buttons component made by Button during the current Layout. The loop near the end of
	/// Layout gives each one the shared references, so a button made after that loop would be left
	/// without them.
	/// </summary>
	static List<Buttons> buttons = new List<Buttons> ();
	/// <summary>
	/// The object that got OnMouseDown from "press" or "click" and has not yet been sent OnMouseUp.
	/// "release" needs it, and Layout clears it because the old object is gone from the new scene.
	/// </summary>
	static GameObject pressed;

	/// <summary>
	/// Reads commands until input ends or a script has called Application.Quit. Lines that are only
	/// blanks are skipped without running a frame.
	/// </summary>
	public static void Main () {
		Layout ();
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			if (line.Trim () != "") {
				Console.WriteLine (Run (line));
			}
		}
	}

	/// <summary>
	/// Lays the scene out afresh, with the saved choices read again, and runs its first frame.
	/// </summary>
	public static void Layout () {
		// Must come first: each GameObject constructor adds itself to Host.scene, and Clear also
		// reloads PlayerPrefs from the file named by PLAYERPREFS.
		Host.Clear ();
		buttons.Clear ();
		pressed = null;

		GameObject camera = Make ("Main Camera", 0, 0, -10);
		camera.AddComponent<Camera> ();
		CameraSlider slider = camera.AddComponent<CameraSlider> ();
		// The layers sit at multiples of 7.04, the width of the Camera view, so each fills one
		// view when the camera's x matches it. The slider's target picks which layer is shown.
		Transform mainLayer = Make ("Main Layer", 0, 0).transform;
		Transform playLayer = Make ("Play Layer", 7.04f, 0).transform;
		Transform helpLayer = Make ("Help Layer", -7.04f, 0).transform;
		GameObject looseLayer = Make ("Loose Layer", 14.08f, 0);
		LooseImages loose = looseLayer.AddComponent<LooseImages> ();
		slider.target = mainLayer;
		// Each gets an AudioSource, so Run can count how often it plays.
		foreach (string audio in new string[] { "Click Audio", "Slide Audio", "Loose Audio" }) {
			Make (audio, 0, 0).AddComponent<AudioSource> ();
		}
		GameObject splash = Make ("Splash", 0, 0);
		splash.AddComponent<SpriteRenderer> ();
		splash.AddComponent<SplashAnimation> ().color = new Color (1, 1, 1, 1);

		// The menu.
		GameObject menuCube = Make ("Main Layer Cube", 0, 1.5f);
		menuCube.AddComponent<Renderer> ();
		MainLayerFinger menuFinger = menuCube.AddComponent<MainLayerFinger> ();
		menuFinger.Camera = camera;
		menuFinger.Finger = Finger ("Main Layer Finger", 0, 1.5f);
		menuFinger.MainLayer = mainLayer;
		GameObject hiScore = Make ("HiScore", 0, -4.5f);
		hiScore.AddComponent<Text> ();
		hiScore.AddComponent<HiScore> ();
		Button ("Play", 0, -1.5f);
		Buttons music = Button ("Music", 1.5f, -3);
		Button ("Help", -1.5f, -3);
		// Both music objects share the button's position.
		music.m_on = Make ("Music On", 1.5f, -3);
		music.m_off = Make ("Music Off", 1.5f, -3);

		// The play round.
		GameObject mainCube = Make ("Main Cube", 7.04f, 2);
		mainCube.AddComponent<Renderer> ();
		mainCube.AddComponent<AudioSource> ();
		mainCube.AddComponent<RandColor> ().main = true;
		GameControl control = mainCube.AddComponent<GameControl> ();
		control.Camera = camera;
		control.MainLayer = mainLayer;
		control.PlayLayer = playLayer;
		control.HelpLayer = helpLayer;
		control.LooseLayer = looseLayer.transform;
		control.Finger = Finger ("Finger", 7.04f, 2);
		control.VarnishLeft = Varnish ("Varnish Left", 5.54f, 2);
		control.VarnishCenter = Varnish ("Varnish Center", 7.04f, 2);
		control.VarnishRight = Varnish ("Varnish Right", 8.54f, 2);
		// Host.Prefab keeps Tile out of Host.scene, so it never gets frames and cannot be found by
		// name. Instantiate copies each component added here, including the 1.5 scale on its
		// Transform, into clones named "Tile(Clone)".
		control.colorBlock = Host.Prefab ("Tile");
		control.colorBlock.transform.localScale = new Vector3 (1.5f, 1.5f, 1);
		control.colorBlock.AddComponent<Renderer> ();
		control.colorBlock.AddComponent<RandColor> ();
		control.colorBlock.AddComponent<RightOne> ();
		control.colorBlock.AddComponent<EnlargeByClick> ();
		// Left to right, 1.5 apart, under the three varnishes.
		control.positions = new Vector3[] { new Vector3 (5.54f, -2), new Vector3 (7.04f, -2), new Vector3 (8.54f, -2) };
		MoveToTarget point = Mover ("Finger Point", 7.04f, -7);
		control.fingerPoint = point.gameObject;
		// The chained assignment makes Finger Start both the game's fingerStart and the pointer's
		// first target, at the pointer's own position.
		control.fingerStart = point.target = Make ("Finger Start", 7.04f, -7).transform;
		control.playScore = Make ("Play Score", 7.04f, 4).AddComponent<Text> ();
		GameObject skip = Make ("Skip Level", 10.5f, -4);
		SkipLevel skipLevel = skip.AddComponent<SkipLevel> ();
		// The tests read this MoveToTarget's target to follow the hint moving between Skip Start
		// and Skip Place.
		skip.AddComponent<MoveToTarget> ();
		skipLevel.Camera = camera;
		skipLevel.Finger = point.gameObject;
		skipLevel.SkipStart = Make ("Skip Start", 10.5f, -4).transform;
		skipLevel.SkipPlace = Make ("Skip Place", 9, -4).transform;
		skipLevel.MainCube = mainCube;
		skipLevel.interval = 2;

		// The help demo.
		GameObject helpCube = Make ("Help Cube", -7.04f, 2);
		helpCube.AddComponent<Renderer> ();
		helpCube.AddComponent<AudioSource> ();
		HelpControl help = helpCube.AddComponent<HelpControl> ();
		help.Camera = camera;
		help.HelpLayer = helpLayer;
		help.Finger = Finger ("Help Finger", -7.04f, 2);
		// Unlike Tile, Help Tile gets only a Renderer and RandColor, and it keeps a scale of 1.
		help.colorBlock = Host.Prefab ("Help Tile");
		help.colorBlock.AddComponent<Renderer> ();
		help.colorBlock.AddComponent<RandColor> ();
		help.positions = new Vector3[] { new Vector3 (-8.54f, -2), new Vector3 (-7.04f, -2), new Vector3 (-5.54f, -2) };
		help.fingerPoint = Mover ("Help Finger Point", -7.04f, -7).gameObject;
		help.fingerStart = Make ("Help Finger Start", -7.04f, -7).transform;
		Button ("Close Help", -7.04f, -4);

		// The loss screen.
		loose.mainCube = mainCube;
		loose.ownCube = Make ("Loose Cube", 14.08f, 1.5f);
		loose.ownCube.AddComponent<Renderer> ();
		loose.blotCube = Make ("Blot Cube", 14.08f, 1.5f);
		loose.blotCube.AddComponent<Renderer> ();
		// The loss screen gets the very layer objects of the play finger, read from the
		// ChangeFinger that Finger attached.
		loose.playFinger1 = control.Finger.GetComponent<ChangeFinger> ().Layer1;
		loose.playFinger2 = control.Finger.GetComponent<ChangeFinger> ().Layer2;
		loose.ownFinger1 = Layer ("Loose Finger 1", 14.08f, 1.5f);
		loose.ownFinger2 = Layer ("Loose Finger 2", 14.08f, 1.5f);
		loose.Blot = Mover ("Blot", 14.08f, 8).gameObject;
		loose.BlotStart = Make ("Blot Start", 14.08f, 8).transform;
		loose.BlotPlace = Make ("Blot Place", 14.08f, 1.5f).transform;
		loose.LooseFinger = Mover ("Loose Finger", 14.08f, -8).gameObject;
		loose.FingerStart = Make ("Loose Finger Start", 14.08f, -8).transform;
		loose.FingerPlace = Make ("Loose Finger Place", 14.08f, -1).transform;
		// The loss screen's score Text is set on GameControl, not on LooseImages.
		control.looseScore = Make ("Loose Score", 14.08f, 3).AddComponent<Text> ();
		Button ("Replay", 12.58f, -3.5f);
		Button ("Back to Main", 15.58f, -3.5f);

		// Runs after every Button call, so all buttons share one camera, one set of layers and one
		// main cube.
		foreach (Buttons button in buttons) {
			button.Camera = camera;
			button.MainLayer = mainLayer;
			button.PlayLayer = playLayer;
			button.HelpLayer = helpLayer;
			button.LooseLayer = looseLayer;
			button.MainLayerCube = menuCube;
			button.playScore = control.playScore;
			button.mainCube = mainCube;
		}
		// The first frame runs Awake, Start and one Update for each active behaviour, so the scene
		// is in its starting state before any command.
		Host.Frame ();
	}

	/// <summary>
	/// Objects are listed in Host.scene in the order made; Named and Show count them in that order.
	/// </summary>
	static GameObject Make (string name, float x, float y, float z = 0) {
		GameObject made = new GameObject (name);
		made.transform.position = new Vector3 (x, y, z);
		return made;
	}

	static MoveToTarget Mover (string name, float x, float y) {
		return Make (name, x, y).AddComponent<MoveToTarget> ();
	}

	/// <summary>
	/// Must be called before the wiring loop in Layout, or the button stays without its references.
	/// </summary>
	static Buttons Button (string name, float x, float y) {
		Buttons button = Make (name, x, y).AddComponent<Buttons> ();
		buttons.Add (button);
		return button;
	}

	static GameObject Layer (string name, float x, float y) {
		GameObject layer = Make (name, x, y);
		layer.AddComponent<SpriteRenderer> ();
		return layer;
	}

	/// <summary>
	/// Makes two sprite layers named after the finger, e.g. "Finger 1" and "Finger 2", which the
	/// tests look up, and five tints that grow darker in every channel.
	/// </summary>
	static GameObject Finger (string name, float x, float y) {
		GameObject finger = Make (name, x, y);
		ChangeFinger change = finger.AddComponent<ChangeFinger> ();
		change.Layer1 = Layer (name + " 1", x, y);
		change.Layer2 = Layer (name + " 2", x, y);
		change.color1 = new Color (1, 0.8f, 0.7f, 1);
		change.color2 = new Color (0.9f, 0.7f, 0.5f, 1);
		change.color3 = new Color (0.8f, 0.6f, 0.4f, 1);
		change.color4 = new Color (0.6f, 0.4f, 0.3f, 1);
		change.color5 = new Color (0.4f, 0.3f, 0.2f, 1);
		BlankSprites (change);
		return finger;
	}

	static GameObject Varnish (string name, float x, float y) {
		GameObject varnish = Make (name, x, y);
		ChangeVarnish change = varnish.AddComponent<ChangeVarnish> ();
		change.Layer1 = Layer (name + " 1", x, y);
		change.Layer2 = Layer (name + " 2", x, y);
		change.Layer3 = Layer (name + " 3", x, y);
		BlankSprites (change);
		return varnish;
	}

	/// <summary>
	/// The art is missing: each sprite field gets a blank placeholder named after the field.
	/// </summary>
	static void BlankSprites (Component owner) {
		// GetFields returns public fields only. Each Sprite field gets its own new object, so the
		// tests can compare sprites by identity, and Show prints the field's name.
		foreach (FieldInfo field in owner.GetType ().GetFields ()) {
			if (field.FieldType == typeof (Sprite)) {
				field.SetValue (owner, new Sprite { name = field.Name });
			}
		}
	}

	/// <summary>
	/// Carries out one typed command and returns what it prints.
	/// </summary>
	public static string Run (string line) {
		// Splits at the first space only: "click Back to Main" gives "click" and "Back to Main",
		// and "click Tile(Clone) 2" keeps "Tile(Clone) 2" whole.
		string[] words = line.Trim ().Split (' ', 2);
		string rest = words.Length > 1 ? words [1].Trim () : "";
		// Returns before any frame runs, so "show" changes nothing.
		if (words [0] == "show") {
			return Show (rest);
		}
		// Plays are noted now, so the status lists only sounds from this command and its frames,
		// and only on sources already in the scene.
		Dictionary<AudioSource, int> before = new Dictionary<AudioSource, int> ();
		foreach (GameObject g in Host.scene) {
			if (g.GetComponent<AudioSource> ()) {
				before [g.GetComponent<AudioSource> ()] = g.GetComponent<AudioSource> ().plays;
			}
		}
		// Each command runs one frame after its messages; only "wait" changes this.
		int frames = 1;
		switch (words [0]) {
		case "click":
		case "press":
			GameObject found = Named (rest);
			if (!found) {
				return "no object " + rest;
			}
			pressed = found;
			// The message goes straight to the object, with no check of where it sits on screen.
			Host.Send (pressed, "OnMouseDown");
			if (words [0] == "click") {
				// A click is a press and a release within one command, followed by a single frame.
				goto case "release";
			}
			break;
		case "release":
			// With nothing pressed, no frame runs.
			if (!pressed) {
				return "nothing is pressed";
			}
			Host.Send (pressed, "OnMouseUp");
			// OnMouseUpAsButton always follows OnMouseUp, as if the pointer never left the object.
			Host.Send (pressed, "OnMouseUpAsButton");
			pressed = null;
			break;
		case "key":
			if (rest != "Escape") {
				return "no key " + rest;
			}
			// GetKeyUp reads true only during the next frame, because Host.Frame clears the key at
			// its end.
			Host.Release (KeyCode.Escape);
			break;
		case "wait":
			float seconds;
			if (!float.TryParse (rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				return "no number " + rest;
			}
			// At 1/60 s a frame, "wait 1.5" gives 90 frames and "wait 0.2" gives 12. Zero or a
			// negative number gives no frames.
			frames = (int)Math.Round (seconds / Time.deltaTime);
			break;
		default:
			return "no command " + words [0];
		}
		// Stops early once a script has quit.
		for (int i = 0; i < frames && !Host.quit; i++) {
			Host.Frame ();
		}
		GameObject camera = GameObject.Find ("Main Camera");
		// Camera position with two decimals, and the name of the layer it slides to.
		string status = string.Format (CultureInfo.InvariantCulture, "camera {0:F2} {1:F2} on {2}; sounds:", camera.transform.position.x, camera.transform.position.y, camera.GetComponent<CameraSlider> ().target.name);
		string sounds = "";
		foreach (KeyValuePair<AudioSource, int> source in before) {
			// E.g. " Click Audio 1" when that source played once more than before.
			if (source.Key.plays > source.Value) {
				sounds += " " + source.Key.name + " " + (source.Key.plays - source.Value);
			}
		}
		// Gives "none" when nothing played, and adds a line "quit" once quit is set.
		return status + (sounds == "" ? " none" : sounds) + (Host.quit ? "\nquit" : "");
	}

	/// <summary>
	/// The active object of that name, or the N-th of them where the name ends in N.
	/// </summary>
	static GameObject Named (string name) {
		// An exact name wins, so "Finger 2" finds that object. Otherwise "Tile(Clone) 2" gives the
		// second active Tile(Clone).
		List<GameObject> all = Host.scene.FindAll (g => g.activeSelf && g.name == name);
		int n = 1;
		int cut = name.LastIndexOf (' ');
		// If the last word is not a number, TryParse leaves n at 0, and the result is null.
		if (all.Count == 0 && cut > 0 && int.TryParse (name.Substring (cut + 1), out n)) {
			all = Host.scene.FindAll (g => g.activeSelf && g.name == name.Substring (0, cut));
		}
		// An n of zero, a negative n or an n past the count gives null.
		return n >= 1 && n <= all.Count ? all [n - 1] : null;
	}

	/// <summary>
	/// Lists every active object whose name contains the text; an empty text matches all of them.
	/// </summary>
	static string Show (string text) {
		List<string> lines = new List<string> ();
		foreach (GameObject g in Host.scene) {
			if (g.activeSelf && g.name.Contains (text)) {
				string line = g.name + " at " + g.transform.position + " scale " + g.transform.localScale;
				SpriteRenderer sprite = g.GetComponent<SpriteRenderer> ();
				if (sprite) {
					line += " sprite " + (sprite.sprite ? sprite.sprite.name : "none") + " tint " + sprite.color;
				} else if (g.GetComponent<Renderer> ()) {
					line += " colour " + g.GetComponent<Renderer> ().material.color;
				}
				if (g.GetComponent<Text> ()) {
					line += " text " + g.GetComponent<Text> ().text;
				}
				if (g.GetComponent<MoveToTarget> ()) {
					line += " target " + (g.GetComponent<MoveToTarget> ().target ? g.GetComponent<MoveToTarget> ().target.name : "none");
				}
				if (g.GetComponent<AudioSource> ()) {
					line += " sounds " + g.GetComponent<AudioSource> ().plays;
				}
				lines.Add (line);
			}
		}
		return lines.Count > 0 ? string.Join ("\n", lines) : "no object holds " + text;
	}
}
