using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One per level: holds the grid's cells, the generated chain and the player's line, and starts
/// a fresh puzzle on its grid.
/// </summary>
public class Manager : MonoBehaviour {
	public bool GameOver;
	public Vector2 Grid;
	public int ChainNumber;
	public List<Color> colorsS = new List<Color>();
	public List<GameObject> sqrList = new List<GameObject>();
	public List<GameObject> FilledSqr = new List<GameObject>();
	public List<Transform> SqrLineList = new List<Transform>();
	public Transform SquareP;
	public GameObject Solution;
	public AudioSource MoveFX;
	public AudioSource GameOverFX;
	public List<AudioSource> TurnsFX = new List<AudioSource>();
	public Stars Stars;
	public int NumberOfMoves;

	/// <summary>
	/// Clears what an earlier chain left on the grid and starts a new chain from a random cell.
	/// </summary>
	public void CreatPuzzle() {
		foreach (GameObject obj in sqrList) {
			SqrSc sqr = obj.GetComponent<SqrSc>();
			sqr.Filled = false;
			sqr.StartPoint = false;
			sqr.StartEnd = false;
			sqr.Glass.SetActive(false);
			foreach (Transform T in sqr.ConnectionsTr)
				T.gameObject.SetActive(false);
			obj.GetComponent<SpriteRenderer>().color = colorsS[colorsS.Count - 1];
		}
		FilledSqr.Clear();
		foreach (Transform T in Solution.transform)
			Destroy(T.gameObject);
		SqrSc first = sqrList[Random.Range(0, sqrList.Count)].GetComponent<SqrSc>();
		first.NumberOfChain = ChainNumber;
		first.StartCoroutine(first.StartChain());
	}

	/// <summary>Called when a level is kept: the stars rate that level.</summary>
	public void CreatePuzzleInfo(Transform level) {
		Stars.Level = level;
	}

	/// <summary>Called when the level is solved: rates it by the moves made.</summary>
	public void SubmitScore() {
		Stars.NumberOfMoves = NumberOfMoves;
		Stars.StarsSysFunC();
	}
}
