/*
 * Drives the example scene through Scene's Press and Move, then checks the player's line, the
 * percentage text, the messages, the printed sounds, the saved level and the star rating. Each
 * check runs frames with Engine and reads the shared UI through the prefab's SqrSc.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests {
	[Fact]
	public void LineFollowsTheDragAndCutsBack() {
		var scene = new Scene();
		var chain = scene.Chain;
		int n = chain.Count;
		scene.Press(chain[0]);
		Assert.Equal("0 %", scene.Box.PercentageFilledTxt.text);
		for (int i = 1; i < n - 1; i++) {
			string printed = scene.Move(chain[i]);
			// A turn is expected when the cell two steps back differs in both x and y. For
			// example, (0,0), (1,0), (1,1) bends at (1,0).
			bool turn = i >= 2 && chain[i].transform.position.x != chain[i - 2].transform.position.x && chain[i].transform.position.y != chain[i - 2].transform.position.y;
			Assert.Equal("sound: Move\n" + (turn ? "sound: Turn\n" : ""), printed);
			// The percentage is truncated. With n = 23 and i = 1, two cells give 200/23 = 8.69,
			// shown as "8 %".
			Assert.Equal((int)((i + 1) * 100f / n) + " %", scene.Box.PercentageFilledTxt.text);
			Assert.Equal(chain[i].transform.position, scene.Box.Finger.position);
			// The previous cell shows exactly one connection marker.
			Assert.Single(chain[i - 1].ConnectionsTr, T => T.gameObject.activeSelf);
		}
		Assert.Equal(chain.Take(n - 1).Select(c => c.transform), scene.Manager.SqrLineList);

		// Moving back onto chain[n-3] cuts the last cell off the line and hides chain[n-3]'s
		// marker.
		scene.Move(chain[n - 3]);
		Assert.Equal(chain.Take(n - 2).Select(c => c.transform), scene.Manager.SqrLineList);
		Assert.DoesNotContain(chain[n - 3].ConnectionsTr, T => T.gameObject.activeSelf);
		Assert.Single(chain[n - 4].ConnectionsTr, T => T.gameObject.activeSelf);
		Assert.Equal((int)((n - 2) * 100f / n) + " %", scene.Box.PercentageFilledTxt.text);
	}

	[Fact]
	public void RefusedMovesLeaveTheLine() {
		var scene = new Scene();
		var chain = scene.Chain;
		scene.Press(chain[1]);
		Assert.True(scene.Box.GeneralMssg.activeSelf);
		Assert.Equal("Go to the starting point", scene.Box.GeneralMssgTxt.text);
		Assert.Empty(scene.Manager.SqrLineList);
		scene.Box.GeneralMssg.SetActive(false);

		scene.Press(chain[0]);
		scene.Move(chain[^1]);
		Assert.True(scene.Box.GeneralMssg.activeSelf);
		Assert.Equal("Fill the entire grid", scene.Box.GeneralMssgTxt.text);

		// The target is a cell that is not a neighbour of the start and not the end point; moving
		// onto it must print nothing and leave the line alone.
		SqrSc far = chain.First(c => !c.EndPoint && c != chain[0] && !chain[0].SurroundingList.Contains(c.gameObject));
		Assert.Equal("", scene.Move(far));
		Assert.Equal(new[] { chain[0].transform }, scene.Manager.SqrLineList);
	}

	[Theory]
	[InlineData("Main", 1, "Next")]
	[InlineData("MainClassic", 0, "Rate us")]
	public void SolvingRatesAndShowsThePanel(string sceneName, int scriptedLevels, string button) {
		// The stub keeps PlayerPrefs in a file across runs, so LevelSelected is reset before it is
		// expected to become 1.
		PlayerPrefs.SetInt("LevelSelected", 0);
		var scene = new Scene(sceneName);
		for (int i = 0; i < scriptedLevels; i++)
			new GameObject("Scripted").transform.SetParent(scene.Box.ScriptedLevels);
		var chain = scene.Chain;
		scene.Press(chain[0]);
		// The whole chain is dragged after the press; the output must end with "Solved".
		string printed = string.Concat(chain.Skip(1).Select(scene.Move));
		Assert.EndsWith("Solved\n", printed);
		Assert.Equal("100 %", scene.Box.PercentageFilledTxt.text);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelSelected"));
		Assert.Equal(sceneName == "Main", scene.Box.Finger.GetComponent<FingerSC>().enabled);
		Assert.Equal(chain.Count - 1, scene.Manager.Stars.NumberOfMoves);

		// After solving, a further move prints nothing and the line keeps every cell.
		Assert.Equal("", scene.Move(chain[^2]));
		Assert.Equal(chain.Count, scene.Manager.SqrLineList.Count);
		// The panel appears only after a release followed by three quiet frames and then two
		// frames that print the game-over sound.
		Assert.Equal("", Scene.Run(null, Engine.MouseUp, 3));
		Assert.False(scene.Box.GameOverObj.activeSelf);
		Assert.Equal("sound: GameOver\n", Scene.Run(null, null, 2));
		Assert.True(scene.Box.GameOverObj.activeSelf);
		Assert.Equal(button == "Next", scene.Box.Next.activeSelf);
		Assert.Equal(button == "Rate us", scene.Box.RateUs.activeSelf);
	}

	[Theory]
	[InlineData(113, 1, "Good!")]
	[InlineData(88, 2, "Excellent!")]
	[InlineData(87, 3, "Awesome!")]
	public void StarsFollowTheMovesPerCellAndShowOneAtATime(int moves, int stars, string text) {
		var scene = new Scene();
		scene.Manager.NumberOfMoves = moves;
		scene.Manager.SubmitScore();
		Assert.Contains(scene.Box.GameOverObj.GetComponent<Stars>().FinalTxt.text, stars < 3 ? new[] { text } : new[] { text, "Fantastic!" });
		scene.Box.GameOverObj.SetActive(true);
		var shown = Enumerable.Range(0, 16).Select(_ => {
			Engine.Frame();
			return Enumerable.Range(0, 3).Count(i => scene.Box.GameOverObj.transform.GetChild(i).gameObject.activeSelf);
		}).ToList();
		// No star shows by the third frame. The stars then appear one at a time, and every count
		// below the final one lasts at least three frames.
		Assert.Equal(0, shown[2]);
		Assert.Equal(Enumerable.Range(0, stars + 1), shown.Distinct());
		Assert.All(Enumerable.Range(1, stars - 1), s => Assert.True(shown.Count(c => c == s) >= 3));
	}
}
