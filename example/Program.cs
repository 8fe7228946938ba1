// The start: does Unity's part, which is not here. It builds the main scene as the scene file
// would hold it, runs the frames and passes the mouse commands read from the input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Obj and UiText create objects in the stub scene: each new GameObject registers itself with
/// Engine, so objects made here are already in the scene that Engine.Frame walks.
/// </summary>
public static class Program {
	/// <summary>
	/// A null parent leaves the object at the root. An inactive object and everything under it is
	/// skipped by Engine.Frame and Physics2D.Raycast, because both test activeInHierarchy.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, bool active = true) {
		var obj = new GameObject(name);
		obj.transform.SetParent(parent);
		obj.SetActive(active);
		return obj;
	}

	static Text UiText(string name, Transform parent, string text = "") {
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>Loads the main scene under that name (Main, or MainClassic for the classic mode).</summary>
	public static CreateManager BuildScene(string name) {
		// Load must run before any object is created. It empties Engine's object and coroutine
		// lists, so nothing from an earlier build, such as a previous test's scene, keeps getting
		// frames.
		Engine.Load(name);
		// Prefabs is inactive, so the Box and Manager templates under it never get Start or
		// Update. Only the copies that CreateManager makes with Instantiate come to life, because
		// the copies are not put under Prefabs.
		Transform prefabs = Obj("Prefabs", null, false).transform;
		GameObject box = Obj("Box", prefabs);
		box.AddComponent<SpriteRenderer>();
		box.AddComponent<BoxCollider2D>();
		SqrSc sqr = box.AddComponent<SqrSc>();
		Obj("Number", box.transform).AddComponent<TextMesh>();
		sqr.Glass = Obj("Glass", box.transform, false);
		sqr.Connections = Obj("Connections", box.transform).transform;
		// The four connection markers go into ConnectionsTr in this order, all hidden. Instantiate
		// copies them with the box and remaps the list to the copy's own markers.
		foreach (string side in new[] { "Above", "Below", "Left", "Right" })
			sqr.ConnectionsTr.Add(Obj(side, sqr.Connections, false).transform);

		// The Canvas and everything under it lies outside the Box prefab. Instantiate therefore
		// keeps these references as they are, and every copied cell shares one message, one
		// percentage text and one game-over panel.
		Transform ui = Obj("Canvas").transform;
		sqr.GeneralMssg = Obj("Message", ui, false);
		sqr.GeneralMssgTxt = UiText("Text", sqr.GeneralMssg.transform);
		sqr.PercentageFilledTxt = UiText("Percentage", ui, "0 %");
		sqr.GameOverObj = Obj("GameOver", ui, false);
		Stars stars = sqr.GameOverObj.AddComponent<Stars>();
		// The three stars must be the panel's first children. PrintBoard and the star test count
		// GetChild(0) to GetChild(2), so FinalTxt, Next and RateUs are added after them.
		for (int i = 1; i <= 3; i++)
			Obj("Star" + i, sqr.GameOverObj.transform, false);
		stars.FinalTxt = UiText("FinalTxt", sqr.GameOverObj.transform);
		sqr.Next = Obj("Next", sqr.GameOverObj.transform);
		sqr.RateUs = Obj("RateUs", sqr.GameOverObj.transform, false);

		GameObject managerP = Obj("Manager", prefabs);
		Manager manager = managerP.AddComponent<Manager>();
		// A 5 by 5 grid gives 25 cells, and ChainNumber is set to the same 25. PrintBoard's loops
		// assume this size.
		manager.Grid = new Vector2(5, 5);
		manager.ChainNumber = 25;
		// CreatPuzzle paints every cell with the last colour in this list.
		manager.colorsS = new List<Color> { new Color(0.2f, 0.6f, 1), new Color(1, 0.8f, 0.2f), new Color(0.8f, 0.3f, 1) };
		manager.MoveFX = Obj("Move", managerP.transform).AddComponent<AudioSource>();
		manager.GameOverFX = Obj("GameOver", managerP.transform).AddComponent<AudioSource>();
		AudioSource turn = Obj("Turn", managerP.transform).AddComponent<AudioSource>();
		// The same source fills both slots, so a turn prints "sound: Turn" whichever index is
		// played.
		manager.TurnsFX = new List<AudioSource> { turn, turn };
		manager.Stars = stars;

		sqr.Finger = Obj("Finger").transform;
		// The finger script starts disabled, so Engine.Frame gives it no Start or Update until
		// something enables it.
		sqr.Finger.gameObject.AddComponent<FingerSC>().enabled = false;
		sqr.FingerTrace = Obj("FingerTrace").transform;
		sqr.LastButton = Obj("LastButton").transform;
		sqr.Levels = Obj("Levels").transform;
		sqr.ScriptedLevels = Obj("ScriptedLevels").transform;
		sqr.LevelPref = Obj("Level", prefabs).transform;
		sqr.CreatLevelManager = Obj("CreateManager");
		CreateManager create = sqr.CreatLevelManager.AddComponent<CreateManager>();
		create.ManagerP = managerP;
		create.BoxPref = box;
		create.Levels = sqr.Levels;
		// With one level wanted, CreateNext starts no further level once the first one sits under
		// Levels.
		create.NumberOfLevels = 1;
		return create;
	}

	/// <summary>Prints the kept level's board and what the UI shows.</summary>
	static void PrintBoard(SqrSc sqr, Transform squares) {
		List<SqrSc> cells = squares.Cast<Transform>().Select(T => T.GetComponent<SqrSc>()).ToList();
		// Rows are printed from y = 4 down to 0, so the top row comes first. Each cell shows "."
		// if hidden, then S for the start, E for the end, # if it is on the player's line, or o
		// otherwise. A row might read "S # # o .".
		for (int y = 4; y >= 0; y--)
			Console.WriteLine(string.Join(" ", Enumerable.Range(0, 5).Select(x => cells.First(c => c.transform.position.x == x && c.transform.position.y == y)).Select(c =>
				!c.gameObject.activeSelf ? "." : c.StartPoint ? "S" : c.EndPoint ? "E" : c.manager.SqrLineList.Contains(c.transform) ? "#" : "o")));
		Console.WriteLine("filled: " + sqr.PercentageFilledTxt.text);
		if (sqr.GeneralMssg.activeSelf) {
			Console.WriteLine("message: " + sqr.GeneralMssgTxt.text);
			// The message is hidden once it has been printed, so it appears only once and a later
			// prompt can show again.
			sqr.GeneralMssg.SetActive(false);
		}
		if (sqr.GameOverObj.activeSelf) {
			Console.WriteLine("game over: " + (sqr.RateUs.activeSelf ? "Rate us" : "Next"));
			Stars stars = sqr.GameOverObj.GetComponent<Stars>();
			// Only the first three children are counted, which are Star1 to Star3.
			Console.WriteLine("stars: " + Enumerable.Range(0, 3).Count(i => stars.transform.GetChild(i).gameObject.activeSelf) + " " + stars.FinalTxt.text);
		}
		Console.WriteLine();
	}

	static void Main(string[] args) {
		// The first argument picks the scene, for example MainClassic; with no argument Main is
		// used.
		CreateManager create = BuildScene(args.Length > 0 ? args[0] : "Main");
		// The prefab's SqrSc is enough for reading the UI, because its UI fields point at the
		// shared Canvas objects.
		SqrSc sqr = create.BoxPref.GetComponent<SqrSc>();
		// Frames run until a level object appears under Levels. Only then is there a board to
		// print.
		while (create.Levels.childCount == 0)
			Engine.Frame();
		Transform squares = create.Levels.GetChild(0).FindChild("Squares");
		PrintBoard(sqr, squares);
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Each line is a command. "release" lifts the mouse; "press 2 3" moves the pointer to
			// (2, 3) and presses; any other first word followed by two numbers only moves the
			// pointer.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "release")
				Engine.MouseUp();
			else {
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				if (words[0] == "press")
					Engine.MouseDown();
			}
			// Twenty frames after each command let Update and the coroutines react before the
			// board is printed.
			for (int i = 0; i < 20; i++)
				Engine.Frame();
			PrintBoard(sqr, squares);
		}
	}
}
