using System.Collections.Generic;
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
}
