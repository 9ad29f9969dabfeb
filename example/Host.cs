// The host: does the engine's part for the scripts. It builds the Menu and Level scenes as the
// engine's scenes would hold them (missing art is a blank object), runs frames of 1/60 s and
// passes on the commands typed on standard input, one a line; README.md lists them.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads commands from standard input and turns each into Input state, messages and frames for
/// Engine. When Engine loads the Menu or Level scene, it builds that scene. pressed carries the
/// object of the last press over to the next release.
/// </summary>
public static class Host
{
	/// <summary>
	/// The object of the last press, so release sends OnMouseUp to it even after a move. It is null
	/// before any press, and Send skips a null target. It is never cleared, so a second release
	/// reaches the same object again.
	/// </summary>
	static GameObject pressed;

	static Host()
	{
		// Engine.Load calls BuildScene after destroying the old objects. So both the load command
		// and Application.LoadLevel in a script end in Build.
		Engine.BuildScene = Build;
	}

	public static void Main()
	{
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A bad command, or an exception thrown inside a script, is printed and the next line
			// is read. End of input ends the run.
			try
			{
				Do(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	public static void Do(string line)
	{
		// The line is split into at most three words, so the last keeps its spaces: "call X Open
		// 2" gives w[2] = "Open 2", which is split again below. A missing word throws, and Main
		// prints the error.
		string[] w = line.Trim().Split(' ', 3);
		switch (w[0])
		{
			case "load":
				Engine.Load(w[1]);
				break;
			case "wait":
				// Seconds become frames at 60 a second, rounded, so "wait 0.5" runs 30 frames and
				// 0 or a negative time runs none. It counts frames, not game time, so a
				// Time.timeScale below 1 advances Time.time less over the same wait.
				for (int i = (int)Math.Round(double.Parse(w[1], CultureInfo.InvariantCulture) * 60); i > 0; i--)
				{
					Engine.Frame();
				}
				break;
			case "press":
				pressed = Find(w[1]);
				// Only x of the pointer is set. The button flag holds for the next frame alone,
				// since Frame clears it at the end.
				Input.mousePosition = new Vector3(float.Parse(w[2], CultureInfo.InvariantCulture), 0, 0);
				Input.mouseButtonDown = true;
				// OnMouseDown goes out before the frame, so that frame's Update already sees what
				// it changed.
				Send(pressed, "OnMouseDown", null);
				Engine.Frame();
				break;
			case "move":
				// For a drag, "press X 100", "move 20", "release" makes SwipeControl see |20 -
				// 100| = 80 > 30 and 20 < 100, a step of +1.
				Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), 0, 0);
				Engine.Frame();
				break;
			case "release":
				Input.mouseButtonUp = true;
				Send(pressed, "OnMouseUp", null);
				Engine.Frame();
				break;
			case "click":
				// With no move, the release falls at the press point x 0, so a drag check like
				// SwipeControl's sees no swipe; the click takes two frames in all.
				Do("press " + w[1] + " 0");
				Do("release");
				break;
			case "key":
				// The name is matched ignoring case, so "key escape" works. It must name a KeyCode
				// member, and the key is down for this one frame.
				Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
				Engine.Frame();
				break;
			case "call":
				string[] m = w[2].Split(' ');
				// This call skips Send's active check and reaches hidden objects too. A second
				// word is parsed as an int argument, and with none the method gets null.
				Find(w[1]).SendMessage(m[0], m.Length > 1 ? (object)int.Parse(m[1]) : null);
				break;
			case "touch":
				GameObject bike = Find(w[2]);
				Collider solid = bike.GetComponent<Collider>();
				// w[1] is the trigger and w[2] the bike part. A part with a 3D Collider sends
				// OnTriggerEnter with it; any other part sends OnTriggerEnter2D with its
				// Collider2D, which can be null. In BuildLevel only "body trigger" has a Collider.
				Send(Find(w[1]), solid ? "OnTriggerEnter" : "OnTriggerEnter2D", solid ? (object)solid : bike.GetComponent<Collider2D>());
				break;
			case "stars":
				// Worlds count from 1 here and the key arrays from 0, so "stars 2 ..." writes
				// World2_Stars. Numbers outside 1 to 5 throw.
				PlayerPrefs.SetString(StoreManager.LevelStarsData[int.Parse(w[1]) - 1], w[2]);
				break;
			case "unlocked":
				// "unlocked 3 7" stores 7 under World3_Levels.
				PlayerPrefs.SetInt(StoreManager.LevelsData[int.Parse(w[1]) - 1], int.Parse(w[2]));
				break;
			case "show":
				Console.WriteLine(Describe(Find(w[1])));
				break;
			default:
				throw new ArgumentException("unknown command: " + line);
		}
	}

	public static GameObject Find(string name)
	{
		// Gives the first exact-name match in creation order, shown or hidden. Names repeat, so
		// "Lock" finds the one under World_1.
		GameObject found = Engine.objects.Find(o => o.name == name);
		if (found == null)
		{
			throw new ArgumentException("no object named " + name);
		}
		return found;
	}

	// The engine sends mouse and trigger events to shown objects only, and to those that take them.
	static void Send(GameObject target, string message, object value)
	{
		if (target && target.activeInHierarchy)
		{
			target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// What the screen shows of an object, and which of its children are shown.
	/// </summary>
	public static string Describe(GameObject o)
	{
		string s = o.name + ": " + (o.activeInHierarchy ? "shown" : "hidden") + ", position " + o.transform.position + ", angles " + o.transform.eulerAngles;
		if (o.GetComponent<TextMesh>())
		{
			s += ", text \"" + o.GetComponent<TextMesh>().text + "\"";
		}
		if (o.GetComponent<Camera>())
		{
			// A camera here must also carry the blur filter, as BuildMenu's does. Otherwise
			// GetComponent gives null and reading enabled throws.
			s += ", field of view " + o.GetComponent<Camera>().fieldOfView + ", blur " + (o.GetComponent<CameraFilterPack_Blur_BlurHole>().enabled ? "on" : "off");
		}
		if (o.GetComponent<ParticleEmitter>())
		{
			// The size is rounded to two places with invariant digits, so 15 prints as 15.
			s += ", particle size " + Math.Round(o.GetComponent<ParticleEmitter>().maxSize, 2).ToString(CultureInfo.InvariantCulture);
		}
		if (o.GetComponent<Rigidbody2D>())
		{
			s += ", kinematic " + o.GetComponent<Rigidbody2D>().isKinematic;
		}
		if (o.GetComponent<Animator>())
		{
			s += ", animation save " + o.GetComponent<Animator>().GetBool("save");
		}
		foreach (AudioSource source in o.GetComponents<AudioSource>())
		{
			// Only playing sources are listed, by clip name.
			s += source.isPlaying ? ", playing " + source.clip.name : "";
		}
		for (int i = 0; i < o.transform.childCount; i++)
		{
			Transform child = o.transform.GetChild(i);
			// Children report activeSelf, so a child reads shown under a hidden parent.
			s += "\n  " + child.name + (child.gameObject.activeSelf ? " shown" : " hidden") + ", angles " + child.eulerAngles;
		}
		return s;
	}

	/// <summary>
	/// Engine.Load calls this once the old scene is gone. An unknown name throws and leaves no
	/// objects.
	/// </summary>
	static void Build(string scene)
	{
		if (scene == "Menu")
		{
			BuildMenu();
		}
		else if (scene == "Level")
		{
			BuildLevel();
		}
		else
		{
			throw new ArgumentException("no scene named " + scene);
		}
	}

	/// <summary>
	/// The constructor registers each object in Engine.objects. Parents are not composed, so the
	/// given x is also the world position.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, 0);
		if (parent)
		{
			o.transform.parent = parent.transform;
		}
		return o;
	}

	static void BuildMenu()
	{
		GameObject camera = Make("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFilterPack_Blur_BlurHole>().enabled = false;
		string[] markers = { "Bike_Cam_pos1", "Bike_Cam_pos2", "Bike_Cam_pos3", "Title_Cam_pos", "MenuPosi", "World_posi", "LsCamPosi", "UPCamPosi" };
		for (int i = 0; i < markers.Length; i++)
		{
			// Marker i stands at x 10i with angles (5i, 10i, 0), e.g. LsCamPosi (i 6) at x 60 with
			// (30, 60, 0). So a camera move to any marker shows in show.
			Make(markers[i], null, 10 * i).transform.eulerAngles = new Vector3(5 * i, 10 * i, 0);
		}
		Make("Water_heavy").AddComponent<ParticleEmitter>().maxSize = 15;
		Make("Pipe_Water");
		Make("Levels_water");
		Make("Anim_bike");
		Make("Menu_Bike").SetActive(false);
		GameObject play = Make("playBtn", Make("Menu_Set"));
		// The script is added while playBtn is still shown, so its Awake runs here rather than
		// when the button is first shown.
		play.AddComponent<OnMouseDowns>();
		play.SetActive(false);

		GameObject levels = Make("All_Levels");
		LevelSelection levelPage = Make("LevelPage", levels).AddComponent<LevelSelection>();
		for (int n = 1; n <= 15; n++)
		{
			GameObject level = Make("Level_" + n, levels);
			level.AddComponent<LoadLevel>().clevel = n;
			foreach (string child in new[] { "Lock_N_Unlock", "Star1", "Star2", "Star3" })
			{
				Make(child, level);
			}
			// The lock stands locked, turned about z, as the picker turns it.
			level.transform.GetChild(0).eulerAngles = new Vector3(0, 0, 180);
		}

		GameObject worlds = Make("All_Worlds");
		worlds.AddComponent<SwipeControl>();
		GameObject worldPage = Make("WorldPage", worlds);
		worldPage.AddComponent<WolrdSelection>();
		Make("Wrld_Back", worldPage).AddComponent<OnMouseDowns>();
		TextMesh total = Make("TotalStarCount", worldPage).AddComponent<TextMesh>();
		for (int n = 1; n <= 5; n++)
		{
			GameObject world = Make("World_" + n, worlds, 10 * (n - 1));
			selectingWorld choice = world.AddComponent<selectingWorld>();
			choice.World = n;
			choice.StarsText = world.AddComponent<TextMesh>();
			choice.Lock = Make("Lock", world);
		}

		GameObject stage = Make("Upgrade_Stage");
		UpgradeController_BM bikes = stage.AddComponent<UpgradeController_BM>();
		bikes.Items = new[] { Make("Bike_1", stage), Make("Bike_2", stage), Make("Bike_3", stage) };
		// Only Bike_1 stays shown, matching currentItem 0.
		bikes.Items[1].SetActive(false);
		bikes.Items[2].SetActive(false);
		GameObject upgradePage = Make("UpgradePage", stage);
		foreach (string button in new[] { "Ride", "Next_Bike", "Prev_Bike" })
		{
			Make(button, upgradePage).AddComponent<OnMouseDowns>();
		}

		GameObject pages = Make("MenuPages");
		Menu_BikeMaster menu = pages.AddComponent<Menu_BikeMaster>();
		menu.Pages = new[] { Make("MainPage", pages) };
		// Open(-1) matches no index, so MainPage is hidden.
		menu.Close();
		levelPage.menuScriptRef = menu;
		Sounds();
		Make("BackNavController").AddComponent<BackNavController>();

		BS_Menu script = Make("BS_Menu").AddComponent<BS_Menu>();
		// Each public GameObject field of BS_Menu gets the first object named like the field,
		// ignoring case, or null if none. Its Awake ran at AddComponent before this; Start, on the
		// next frame, sees the fields filled.
		foreach (FieldInfo field in typeof(BS_Menu).GetFields())
		{
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(script, Engine.objects.Find(o => string.Equals(o.name, field.Name, StringComparison.OrdinalIgnoreCase)));
			}
		}
		script.upgradeScriptRef = upgradePage.AddComponent<UpgradePage_BikeMaster>();
		script.MenuReff = menu;
		script.TotalStarCount = total;
	}

	static void Sounds()
	{
		SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
		sound.Source1 = sound.gameObject.AddComponent<AudioSource>();
		sound.Source2 = sound.gameObject.AddComponent<AudioSource>();
		sound.ClickSound = new AudioClip("Click");
		// Eight clips, Clip_0 to Clip_7, serve PlaySource2Clip indexes 0 to 7.
		sound.Clips = new AudioClip[8];
		for (int i = 0; i < sound.Clips.Length; i++)
		{
			sound.Clips[i] = new AudioClip("Clip_" + i);
		}
	}

	static void BuildLevel()
	{
		LevelsManager manager = Make("LevelsManager").AddComponent<LevelsManager>();
		manager.Levels = new GameObject[15];
		for (int n = 0; n < 15; n++)
		{
			// Index k holds Level_(k+1), so levelToLoad 0 shows Level_1 at Start.
			manager.Levels[n] = Make("Level_" + (n + 1), manager.gameObject);
		}
		GameManager game = Make("GameManager").AddComponent<GameManager>();
		game.HelpPage = Make("HelpPage", game.gameObject);
		game.HelpPage.SetActive(false);
		game.SavePointEffect = Make("SaveEffect");
		SoundHandler handler = Make("SoundHandler").AddComponent<SoundHandler>();
		handler.Source = handler.gameObject.AddComponent<AudioSource>();
		handler.SavePoint = new AudioClip("SavePoint");
		Sounds();

		BikeTrigger save = Trigger("SavePoint", BikeTrigger.triggerType.isSavePoint, null);
		save.transform.position = new Vector3(30, 0, 0);
		save.Anim = save.gameObject.AddComponent<Animator>();
		Trigger("HELP", BikeTrigger.triggerType.isSavePoint, null);
		Trigger("Bomb", BikeTrigger.triggerType.isSavePoint, null).gameObject.tag = "Bomb";
		for (int n = 1; n <= 2; n++)
		{
			// Each StarTrigger_n is made as a child of its own Star_n.
			Trigger("StarTrigger_" + n, BikeTrigger.triggerType.isStar, Make("Star_" + n));
		}

		Lift("Lift");
		Lift("Lift_2");
		// Lift_2 must exist before this line, since Find throws otherwise.
		Lift("Lift_Switch").ReffObj = Find("Lift_2");
		ColorPath_Rotate path = Make("Path").AddComponent<ColorPath_Rotate>();
		path.Posi = "z";
		path.Toval = 90;
		path.time = 1;
		Hidden("Path_Trigger").Refobj = path.gameObject;
		Color_Obj_Trigger roller = Hidden("Roller_Trigger");
		roller.gameObject.AddComponent<BoxCollider2D>();
		roller.isRoller = true;
		roller.Refobj = Make("Roller");
		roller.Refobj.AddComponent<Rigidbody2D>();

		GameObject bike = Make("Bike");
		foreach (string part in new[] { "coll_front_wheel", "coll_rear_wheel", "BikeCollisionBody" })
		{
			Make(part, bike).AddComponent<Collider2D>();
		}
		// This is the only part with a 3D Collider, so the touch command sends OnTriggerEnter for
		// it and OnTriggerEnter2D for the rest.
		Make("body trigger", bike).AddComponent<Collider>();
	}

	static BikeTrigger Trigger(string name, BikeTrigger.triggerType type, GameObject parent)
	{
		BikeTrigger trigger = Make(name, parent).AddComponent<BikeTrigger>();
		trigger.Type = type;
		return trigger;
	}

	static Color_Lift Lift(string name)
	{
		Color_Lift lift = Make(name).AddComponent<Color_Lift>();
		lift.Posi = "y";
		lift.EndVal = 5;
		lift.time = 2;
		lift.delay = 0.5f;
		return lift;
	}

	static Color_Obj_Trigger Hidden(string name)
	{
		GameObject o = Make(name);
		// The Renderer is added first, so the trigger's Awake can already find it.
		o.AddComponent<Renderer>();
		return o.AddComponent<Color_Obj_Trigger>();
	}
}
