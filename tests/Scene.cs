using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's scene, run until its level is kept.</summary>
class Scene {
	public CreateManager Create;
	public SqrSc Box;
	public Transform Level;
	/// <summary>The level's cells in chain order: the start first, the end last.</summary>
	public List<SqrSc> Chain;

	public Scene(string name = "Main") {
		Create = Program.BuildScene(name);
		Box = Create.BoxPref.GetComponent<SqrSc>();
		while (Create.Levels.childCount == 0)
			Engine.Frame();
		Level = Create.Levels.GetChild(0);
		Chain = Level.FindChild("Squares").Cast<Transform>().Select(T => T.GetComponent<SqrSc>())
			.Where(c => c.gameObject.activeSelf).OrderBy(c => int.Parse(c.transform.GetChild(0).GetComponent<TextMesh>().text)).ToList();
	}

	public Manager Manager => Chain[0].manager;

	public string Press(SqrSc cell) => Run(cell, Engine.MouseDown);
	public string Move(SqrSc cell) => Run(cell, null);

	/// <summary>Moves the pointer there, does the action, runs the frames and returns what was printed.</summary>
	public static string Run(SqrSc cell, Action action, int frames = 1) {
		if (cell != null)
			Input.mousePosition = cell.transform.position;
		TextWriter console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		action?.Invoke();
		for (int i = 0; i < frames; i++)
			Engine.Frame();
		Console.SetOut(console);
		return printed.ToString();
	}
}
