// Plays the Unity engine's part for the game's scripts. It lays out the menu and level
// scenes as their scene files would, takes one command a line on standard input, plays a frame
// after each and prints what the player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public static class Host
{
	public const float FrameLength = 1 / 64f;
	public static GameManager level;
	public static GameObject wagon;
	static GameObject joystick;
	static List<GameObject> views;
	static SmoothFollow followCamera;
	static RCCCameraOrbit orbitCamera;
	static ChatHolder chat = new ChatHolder();
	static ArrayList players = new ArrayList();

	static void Main()
	{
		// Progress is saved in the folder that the program runs in.
		Application.persistentDataPath = Directory.GetCurrentDirectory();
		Console.WriteLine(Start());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Console.WriteLine(Command(line));
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
			{
				Console.WriteLine($"'{line}' lacks a word or a number");
			}
		}
	}

	/// <summary>
	/// Lays out the menu scene and plays its first frame.
	/// </summary>
	public static string Start()
	{
		Menu();
		return Play(1);
	}

	static void Menu()
	{
		Engine.Clear();
		level = null;
		Main_Menu menu = new GameObject("Main_Menu").AddComponent<Main_Menu>();
		views = new List<GameObject>();
		foreach (FieldInfo field in typeof(Main_Menu).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			GameObject view = new GameObject(field.Name);
			// The carousels start at index 1, the black train and the jungle; every screen is hidden.
			view.SetActive(field.Name == "BlackTrain" || field.Name == "jungle");
			field.SetValue(menu, view);
			views.Add(view);
		}
		new GameObject("Ads").AddComponent<AdsScript>();
	}

	static void Level()
	{
		Engine.Clear();
		int number = Utilz.ins.CurrLvl;
		joystick = new GameObject("JOyStickControl");
		joystick.AddComponent<EasyJoystick>();
		wagon = new GameObject("wagon");
		wagon.AddComponent<Animator>();
		wagon.transform.position = new Vector3(0, 0, 10);
		level = new GameObject("GameManager").AddComponent<GameManager>();
		level.animals = new AnimalsController[14];
		followCamera = new GameObject("FollowCamera").AddComponent<SmoothFollow>();
		followCamera.target = new Transform[14];
		for (int n = 0; n < 14; n++)
		{
			GameObject animal = new GameObject("animal" + n);
			animal.AddComponent<Animator>();
			animal.transform.position = new Vector3(2 * n, 0, 0);
			// On levels 3 and 6 the animals start on the train.
			if (number % 3 == 0)
				animal.transform.parent = wagon.transform;
			level.animals[n] = animal.AddComponent<AnimalsController>();
			level.animals[n].JoyStick = joystick;
			followCamera.target[n] = animal.transform;
		}
		orbitCamera = new GameObject("OrbitCamera").AddComponent<RCCCameraOrbit>();
		orbitCamera.target = wagon.transform;
	}

	/// <summary>
	/// Runs one typed command and the frames it takes, and says what the player sees then.
	/// </summary>
	public static string Command(string line)
	{
		string[] words = line.Split(' ');
		int frames = 1;
		switch (words[0])
		{
			case "escape":
				Input.keysHeld.Add("escape");
				break;
			case "wait":
				frames = Math.Max(1, (int)Math.Ceiling(Number(words[1]) / FrameLength));
				break;
			case "stick":
			case "enter":
				if (level == null)
					return $"'{words[0]}' works in a level only";
				if (words[0] == "stick")
					joystick.GetComponent<EasyJoystick>().JoystickAxis = new Vector2(Number(words[1]), Number(words[2]));
				else
				{
					// A fresh trigger in the wagon, which the current animal walks into.
					GameObject trigger = new GameObject("trigger") { tag = words[1] };
					trigger.transform.parent = wagon.transform;
					level.animals[EasyJoystick.animalNum].gameObject.SendMessage("OnTriggerEnter", trigger.AddComponent<Collider>());
				}
				break;
			case "drag":
			case "dragui":
				// An optional count of fingers: the first is dragged, the others rest on the scene.
				Input.touches = Enumerable.Range(0, words.Length > 3 ? (int)Number(words[3]) : 1).Select(id => id == 0
					? new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(words[1]), Number(words[2])) }
					: new Touch { fingerId = id, phase = TouchPhase.Stationary }).ToArray();
				if (words[0] == "dragui")
					EventSystem.current.pointersOverUI.Add(0);
				break;
			case "chat":
				chat.AddMsg(line.Substring(5));
				return $"{chat.msgs.Count} lines kept, the oldest: {chat.msgs[0]}";
			case "player":
				players.Add(new UserClass { name = words[1], score = (int)Number(words[2]) });
				players.Sort(new CompareByName());
				string byName = string.Join(", ", players.Cast<UserClass>().Select(p => p.name));
				players.Sort(new CompareByScore());
				players.Reverse();
				return $"by name: {byName} | by score: {string.Join(", ", players.Cast<UserClass>().Select(p => p.name + " " + p.score))}";
			default:
				// A button press: the word names a public method of a script in the scene.
				List<GameObject> answering = Engine.scene.Where(g => g.components.Any(c =>
					c.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null)).ToList();
				if (answering.Count == 0)
					return $"no script here answers '{line}'";
				answering.ForEach(g => g.SendMessage(words[0]));
				break;
		}
		return Play(frames);
	}

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static string Play(int frames)
	{
		string asked = "";
		for (int n = 0; n < frames; n++)
		{
			Engine.Frame(FrameLength);
			Input.keysHeld.Clear();
			Input.touches = new Touch[0];
			EventSystem.current.pointersOverUI.Clear();
			if (Engine.sceneAsked is int scene)
			{
				asked = $" | scene {scene} asked" + (scene == 5 ? $", level cleared: {Utilz.ins.isCurrLevelCleared}" : "");
				// Scenes 2 to 4 are the levels; the level-cleared scene (5) leads back to the menu.
				if (scene >= 2 && scene <= 4)
					Level();
				else
					Menu();
				// The new scene plays its first frame.
				frames = Math.Max(frames, n + 2);
			}
		}
		return State() + asked;
	}

	static string State()
	{
		Utilz u = Utilz.ins;
		if (level != null)
		{
			Transform animal = followCamera.target[EasyJoystick.animalNum];
			Vector3 orbit = orbitCamera.transform.eulerAngles;
			return $"animal {EasyJoystick.animalNum}: trot {animal.GetComponent<Animator>().GetFloat("trot"):0.##}, in {(animal.parent ? animal.parent.gameObject.name : "the open")}"
				+ $" | follow camera at {followCamera.transform.position} | orbit camera pitch {orbit.x:0}, yaw {orbit.y:0} | level cleared: {u.isCurrLevelCleared}";
		}
		Admob ads = Admob.Instance();
		string state = $"shown: {string.Join(" ", views.Where(v => v.activeSelf).Select(v => v.name))} | Train_No {u.Train_No}, Map_No {u.Map_No}, levels {u.Jun_CurrLvl}/{u.Snow_CurrLvl}/{u.Desert_CurrLvl}"
			+ $" | banners: {string.Join(", ", ads.banners.Select(b => b.Key + " " + b.Value))} | interstitials shown {ads.interstitialsShown}, Unity Ads shown {Advertisement.shown}"
			+ string.Concat(Engine.urlsOpened.Select(url => " | opened " + url)) + (Engine.quit ? " | quit" : "");
		Engine.urlsOpened.Clear();
		return state;
	}
}
