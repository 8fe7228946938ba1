/*
 * Checks puzzle generation on the example scene. The first test checks that the kept level holds
 * one numbered chain of side-neighbouring cells running from start to end. The second checks that
 * a chain number of 3 on the 5 by 5 grid makes the manager drop a colour and start a fresh chain.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GenerateTests {
	[Fact]
	public void GeneratedLevelIsOneChainThroughItsCells() {
		var scene = new Scene();
		Manager manager = scene.Chain[0].manager;
		// The level's Squares object sits one level below its entry in Levels.
		Assert.Equal(scene.Create.Levels, manager.SquareP.parent.parent);
		Assert.Equal(manager.FilledSqr.Count, scene.Chain.Count);
		// More than 18 of the 25 cells must be on the chain.
		Assert.True(scene.Chain.Count > manager.Grid.x * manager.Grid.y - 7);
		// Cells left off the chain are deactivated.
		Assert.Equal(25 - scene.Chain.Count, manager.sqrList.Count(o => !o.activeSelf));
		for (int i = 0; i < scene.Chain.Count; i++) {
			Assert.Equal((i + 1).ToString(), scene.Chain[i].transform.GetChild(0).GetComponent<TextMesh>().text);
			Assert.Equal(i == 0, scene.Chain[i].StartPoint);
			Assert.Equal(i == scene.Chain.Count - 1, scene.Chain[i].EndPoint);
			if (i > 0)
				Assert.Contains(scene.Chain[i - 1].gameObject, scene.Chain[i].SurroundingList);
		}
		Assert.All(manager.Solution.transform.Cast<Transform>(), T => Assert.False(T.gameObject.activeSelf));
	}

	[Fact]
	public void ChainOutOfCountDropsAColourAndStartsAfresh() {
		CreateManager create = Program.BuildScene("Main");
		create.ManagerP.GetComponent<Manager>().ChainNumber = 3;
		// Up to four frames are run, stopping as soon as the new manager holds two colours.
		for (int i = 0; i < 4 && create.manager?.colorsS.Count != 2; i++)
			Engine.Frame();
		Manager manager = create.manager;
		Assert.Equal(2, manager.colorsS.Count);
		Assert.Empty(manager.FilledSqr);
		Assert.Equal(0, manager.Solution.transform.childCount);
		SqrSc[] cells = manager.sqrList.Select(o => o.GetComponent<SqrSc>()).ToArray();
		Assert.All(cells, c => Assert.False(c.Filled || c.StartPoint || c.StartEnd || c.Glass.activeSelf || c.ConnectionsTr.Any(T => T.gameObject.activeSelf)));
		Assert.All(cells, c => Assert.Equal(manager.colorsS[1], c.GetComponent<SpriteRenderer>().color));
		SqrSc first = Assert.Single(cells, c => c.NumberOfChain == 3);
		// One more frame lets the chain coroutine mark the chosen cell as the start and fill it.
		Engine.Frame();
		Assert.True(first.StartPoint);
		Assert.Equal(new[] { first.gameObject }, manager.FilledSqr);
	}
}
