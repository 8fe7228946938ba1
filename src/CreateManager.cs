using UnityEngine;

/// <summary>
/// Builds a level's grid of cells under a new manager and starts its puzzle.
/// </summary>
public class CreateManager : MonoBehaviour {
	public GameObject ManagerP;
	public GameObject BoxPref;
	public Transform Levels;
	public int NumberOfLevels;
	public Manager manager;

	public void Start() {
		manager = Instantiate(ManagerP).GetComponent<Manager>();
		manager.SquareP = new GameObject("Squares").transform;
		manager.Solution = new GameObject("Solution");
		for (int y = 0; y < manager.Grid.y; y++)
			for (int x = 0; x < manager.Grid.x; x++) {
				GameObject box = Instantiate(BoxPref);
				box.transform.position = new Vector3(x, y, 0);
				box.transform.SetParent(manager.SquareP);
				manager.sqrList.Add(box);
			}
		foreach (GameObject box in manager.sqrList) {
			SqrSc sqr = box.GetComponent<SqrSc>();
			sqr.manager = manager;
			sqr.sqrList = manager.sqrList;
			// The side neighbours are the cells one unit away.
			foreach (GameObject other in manager.sqrList)
				if (Mathf.Abs(other.transform.position.x - box.transform.position.x) + Mathf.Abs(other.transform.position.y - box.transform.position.y) == 1)
					sqr.SurroundingList.Add(other);
			sqr.determineSurroundingDirections();
		}
		manager.CreatPuzzle();
	}

	/// <summary>Called when a level is kept: starts the next one until there are enough.</summary>
	public void CreateNext() {
		if (Levels.childCount < NumberOfLevels)
			Start();
	}
}
