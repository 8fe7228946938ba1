/*
 * Runs one square of a grid path puzzle, both while a level is generated and while it is played.
 * Generation is a chain of coroutines: StartChain claims and numbers a square, and startNewChain
 * draws a line to a random unfilled neighbour and starts StartChain there, until a square has no
 * unfilled neighbour and becomes the end point. Play runs on the square the player pressed, whose
 * Update extends or cuts back the shared manager.SqrLineList as the pointer crosses neighbours.
 * manager.FilledSqr holds the generated path, and the puzzle is solved when the drawn line covers
 * it and enters the end point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SqrSc : MonoBehaviour {
	/// <summary>
	/// Adjacent squares. determineSurroundingDirections must fill Direction from this list before
	/// generation, because DrawLine and GettingNewDirec read Direction with an index drawn for this
	/// list.
	/// </summary>
	public List<GameObject> SurroundingList = new List<GameObject>();
	/// <summary>
	/// Squares still to place in the generated path, counting this one; each square passes its
	/// decremented value to the next.
	/// </summary>
	public int NumberOfChain;

	public bool Filled;
	/// <summary>
	/// During generation, the square the chain came from; during play, on the pressed square, the
	/// last square of the drawn line.
	/// </summary>
	public GameObject PrevObj;
	Vector3 MousePos;
	public bool StartPoint;
	public Manager manager;
	public  string PrevDirection;
	public List<GameObject> sqrList = new List<GameObject>();
	public GameObject NextSameDire;

	public string myDirec;
	int counter;
	int Filledcounter;
   bool MouseDown;

	public GameObject  Glass;
    
	public bool StartEnd;

	/// <summary>
	/// Connection sprites by index: 0 above, 1 below, 2 left, 3 right, as both DrawLine and Angle
	/// use them.
	/// </summary>
	public List<Transform>  ConnectionsTr = new List<Transform>();
	public List<string> Direction= new List<string>();

	float TempAngle;
	public GameObject  BoxPref;
	public GameObject   NewBox;
	public Transform  BoxP;
	public GameObject  HitTr;
	public Transform Connections;
	int CounterA;
	public GameObject ManagerP;
	public GameObject CreatLevelManager;
	/// <summary>
	/// Rnd indexes SurroundingList and Direction; Rnd2 ends up 0 or 2, and 0 makes GettingNewDirec
	/// reroll Rnd.
	/// </summary>
	int Rnd;
	int Rnd2;
	public Transform Levels;
	public Transform LevelPref;
	public bool EndPoint;
	public Transform  Finger;
	public string PrevFingerDirec;
	public Transform FingerTrace;
	public Transform LastButton;
	public GameObject GeneralMssg;
	public Text GeneralMssgTxt;
	public GameObject GameOverObj;
	float GameEndTimer;
	bool GameOver;
	public Text PercentageFilledTxt;
	public Transform ScriptedLevels;
	public GameObject RateUs;
	public GameObject Next; 
	// Use this for initialization
	public void Start () {
	}
 
	/// <summary>
	/// A drag may only begin on the start point or on a square already in the line; pressing a
	/// square in the line first cuts the line back to it.
	/// </summary>
	void OnMouseDown() {
		if (manager.GameOver)
			return;
		if (!StartPoint && !manager.SqrLineList.Contains (transform)) {
			GeneralMssgTxt.text = "Go to the starting point";
			GeneralMssg.SetActive(true);
			return;
		}
 		if (manager.SqrLineList.Contains (transform))
			CheckIfSqrInLine(transform);
	 	MouseDown = true;
	 	
		// Update measures adjacency against this square's PrevObj for the rest of the drag.
		PrevObj = transform.gameObject; 
		if (!StartPoint){
			Finger .transform.position = transform.position;
			AngleFingerBackingUp(transform);
			// Share of the generated path covered, e.g. 6 line squares of 24 filled squares shows
			// 25 %.
			PercentageFilledTxt.text =(int)((manager.SqrLineList.Count /(float)manager.FilledSqr.Count)*100)+" %";
		}else{
			Finger .transform.position = new Vector3(50,0,0);
			PercentageFilledTxt.text =0+" %";
		}
		 
		// Only a press on the start point can add a new entry, since any other square gets this
		// far only when it is already in the list.
		if (!manager.SqrLineList.Contains (transform))
		manager.SqrLineList.Add (transform);
	}

 

	void OnMouseUp()
	{
		MouseDown = false;
		FingerTrace.position = new Vector3(40,0,0);
	}
 
	/// <summary>
	/// For an orthogonal neighbour exactly one branch matches, checked in order, so Direction gains
	/// one entry per neighbour in SurroundingList order.
	/// </summary>
	public void determineSurroundingDirections(){
		foreach (GameObject obj in  SurroundingList) {
			if (obj.transform.position.x -transform.position.x <0 & obj.transform.position.y -transform.position.y <0.1f) {
				Direction.Add ("Left");
			}else if(obj.transform.position.x -transform.position.x > 0 & obj.transform.position.y -transform.position.y <0.1f) 
			{
				Direction.Add ("Right");
			}else if (obj.transform.position.y -transform.position.y >0 & obj.transform.position.x -transform.position.x <0.1f) {
				Direction.Add ("Above");
			}else if (obj.transform.position.y -transform.position.y <0 & obj.transform.position.x -transform.position.x <0.1f) 
			{
				Direction.Add ("Below");
			}
		}
	}

	/// <summary>
	/// Waits until the end of the frame, then claims this square for the path and hands on to
	/// startNewChain.
	/// </summary>
	public 	IEnumerator StartChain(){
	 
		yield return new WaitForEndOfFrame();
		// A chain that arrives with nothing left drops the last colour and has the manager build
		// the puzzle again.
		if (NumberOfChain <=0) {
			manager.colorsS.Remove (manager.colorsS[manager.colorsS.Count -1]);
			manager.CreatPuzzle();
			yield break;
		}
			// The first and the last numbered squares get the glass overlay and StartEnd, which
			// keeps their sprites visible when startNewChain hides the others.
			if (NumberOfChain == 1){
				Glass.SetActive(true);
				StartEnd = true;
			}else if (NumberOfChain == manager.ChainNumber) {
				Glass.SetActive(true);
				StartEnd = true;
			}
			Filled = true;
			counter++;
			if (NumberOfChain == manager.ChainNumber){
				GetComponent<SpriteRenderer>().enabled = true;
				GetComponent<SpriteRenderer>().color = UnityEngine.Color.green;

				StartPoint = true;
			}
			NumberOfChain--;
			manager.FilledSqr.Add(gameObject);
			// Step label: with ChainNumber 10, a square that arrived with 7 is left with 6 and
			// shows 4.
			transform.GetChild(0).GetComponent<TextMesh>().text = (manager.ChainNumber -NumberOfChain) +"";
			startNewChain();
	}
	/// <summary>
	/// Ends the path here when every neighbour is already filled; otherwise extends it toward a
	/// random neighbour.
	/// </summary>
	private void  startNewChain()
	{
		foreach (GameObject obj in SurroundingList) {
			if (obj.GetComponent<SqrSc>().Filled)
				Filledcounter ++;
			}	
			if (Filledcounter >= SurroundingList.Count){
			// Unused squares are deactivated, and filled squares other than the start and end lose
			// their sprites.
			for (int f = 0; f < sqrList.Count; f++){
				if (!sqrList[f].GetComponent<SqrSc>().Filled){
						sqrList[f].gameObject.SetActive(false);
				}else if (!sqrList[f].GetComponent<SqrSc>().StartEnd){

					sqrList[f].transform.GetComponent<SpriteRenderer>().enabled = false;
				}
			}
				GetComponent<SpriteRenderer>().enabled = true;
			  Glass.SetActive(true);
				StartEnd = true;
				GetComponent<SpriteRenderer>().color = UnityEngine.Color.red;
				LastButton.transform.position = transform.position;
				EndPoint = true;
				for (int f = 0; f < sqrList.Count; f++) {
					if (sqrList[f].gameObject.activeSelf)
						CounterA++;
				}
				// As x*y-7 is below x*y-4, this comes down to CounterA <= x*y-7: on a 5x5 grid a
				// path of 18 or fewer squares is thrown away and generation restarts.
				if (CounterA <= manager.Grid.x * manager.Grid.y - 7 & CounterA < manager.Grid.x * manager.Grid.y -4){
				foreach(Transform  T in manager.SquareP){
				Destroy(T.gameObject);}
					Destroy(manager.SquareP.gameObject);
					Destroy(manager.Solution);	
					CreatLevelManager.GetComponent<CreateManager>().Start();
					Destroy(manager.gameObject);
				}else{
					// A kept level is packed into a new LevelPref instance under Levels, and the
					// next level is requested.
					GameObject tmp = Instantiate(LevelPref.gameObject);
					foreach(Transform  T in manager.SquareP){
						// Hides every connection line so the player has to draw them.
						Transform Trr = T.FindChild("Connections");
						foreach(Transform  T2 in Trr) {
						T2.gameObject.SetActive(false);
						}
					}

					// Inactive solution copies are destroyed and the remaining ones hidden, so the
					// solution starts out invisible.
					foreach(Transform  T in manager.Solution.transform) {
						if (!T.gameObject.activeSelf)
							Destroy(T.gameObject);
						}

					
					foreach(Transform  T in manager.Solution.transform) {
						T.gameObject.SetActive(false);
					}
						manager.SquareP.SetParent(tmp.transform);
						manager.Solution.transform.SetParent(tmp.transform);
				
					tmp.transform.SetParent(Levels);
					manager.CreatePuzzleInfo(tmp.transform);
					CreatLevelManager.GetComponent<CreateManager>().CreateNext();
				}
					CounterA = 0;
				return;
			}
			// Reset so a retry counts the filled neighbours afresh.
			Filledcounter = 0;
		Rnd = UnityEngine.Random.Range(0,SurroundingList.Count );
		// Mapping 1 to 0 makes rerolling happen on two of three draws.
		Rnd2 = UnityEngine.Random.Range(0,3);
		if (Rnd2 == 1)
			Rnd2 = 0;
		if (PrevObj != null ) {
					// myDirec names the side where PrevObj lies, in the same words Direction uses.
					if (PrevObj.transform.position.x - transform.position.x <0 & PrevObj.transform.position.y -transform.position.y <0.1f) 
					{
						myDirec = "Left";
					}else if (PrevObj.transform.position.x - transform.position.x >0 & PrevObj.transform.position.y -transform.position.y <0.1f) {
						myDirec = "Right";
					}else if (PrevObj.transform.position.y -transform.position.y >0 & PrevObj.transform.position.x -transform.position.x <0.1f) {
						myDirec = "Above";
					}else if (PrevObj.transform.position.y -transform.position.y <0 & PrevObj.transform.position.x -transform.position.x <0.1f) {
						myDirec = "Below";
					}
					GettingNewDirec();
					
				}
				// An unfilled pick carries the path on with this square's remaining count; a
				// filled pick retries with a new draw while the path is shorter than
				// manager.sqrList.
				if (!SurroundingList[Rnd].GetComponent<SqrSc>().Filled){
					DrawLine();
					SurroundingList[Rnd].GetComponent<SqrSc>().NumberOfChain = NumberOfChain;
					SurroundingList[Rnd].GetComponent<SqrSc>().PrevObj = gameObject;
					SurroundingList[Rnd].GetComponent<SqrSc>().PrevDirection = myDirec;
					StartCoroutine(SurroundingList[Rnd].GetComponent<SqrSc>().StartChain());
				}else if(manager.FilledSqr.Count  < manager.sqrList.Count)
				{startNewChain();}
		}
	
		/// <summary>
		/// When Rnd2 is 0, redraws Rnd until it differs from the index of myDirec in Direction,
		/// steering away from the square the chain came from.
		/// </summary>
		private void GettingNewDirec() {
		if(Rnd2 == 0){
		int index = 	Direction.IndexOf(myDirec);
		Rnd = UnityEngine.Random.Range(0,SurroundingList.Count );
			if (SurroundingList.Count >= 1 && Rnd == index)
				GettingNewDirec();
		}
	}
	/// <summary>
	/// Shows the connection toward the chosen neighbour, then clones this square with its lines
	/// into Solution, building a copy of the path.
	/// </summary>
	private void DrawLine(){
		if (Direction[Rnd] == "Above"){
			ConnectionsTr[0].gameObject.SetActive(true);
		}else if(Direction[Rnd] == "Below"){
			ConnectionsTr[1].gameObject.SetActive(true);
		}else if (Direction[Rnd] == "Left") {
			ConnectionsTr[2].gameObject.SetActive(true);
		}else if (Direction[Rnd] == "Right") {
			ConnectionsTr[3].gameObject.SetActive(true);
		}
		GameObject tmp = Instantiate(gameObject);
		tmp.transform.parent = manager.Solution.transform;
	}
	 
	/// <summary>
	/// Reads PrevObj and HitTr, so both must be set first. The letters are only keys: "L" is stored
	/// for a move to the right, and AngleFingerBackingUp maps each letter back to the rotation used
	/// here.
	/// </summary>
	private void Angle() {

		if (Mathf.Abs(PrevObj.transform.position.x - HitTr.transform.position.x) < 0.1f & HitTr.transform.position.y - PrevObj.transform.position.y > 0 ) {
			PrevObj.GetComponent<SqrSc>().ConnectionsTr[0].gameObject.SetActive(true);
			Finger .transform.eulerAngles =new Vector3(0,0,0);
			HitTr.GetComponent<SqrSc>().PrevFingerDirec = "U";
		}else if (Mathf.Abs(PrevObj.transform.position.x - HitTr.transform.position.x) < 0.1f & HitTr.transform.position.y - PrevObj.transform.position.y < 0 ) {
			PrevObj.GetComponent<SqrSc>().ConnectionsTr[1].gameObject.SetActive(true);
			Finger .transform.eulerAngles =new Vector3(0,0,180);
			HitTr.GetComponent<SqrSc>().PrevFingerDirec = "D";
		}else if (Mathf.Abs(PrevObj.transform.position.y - HitTr.transform.position.y) < 0.1f & HitTr.transform.position.x - PrevObj.transform.position.x > 0 ) {
			PrevObj.GetComponent<SqrSc>().ConnectionsTr[3].gameObject.SetActive (true);
			Finger .transform.eulerAngles =new Vector3(0,0,-90);
			HitTr.GetComponent<SqrSc>().PrevFingerDirec = "L";
		}else if (Mathf.Abs(PrevObj.transform.position.y - HitTr.transform.position.y) < 0.1f & HitTr.transform.position.x - PrevObj.transform.position.x < 0 ) {
			PrevObj.GetComponent<SqrSc>().ConnectionsTr[2].gameObject.SetActive(true);
			Finger .transform.eulerAngles =new Vector3(0,0,90);
			HitTr.GetComponent<SqrSc>().PrevFingerDirec = "R";
		}
	}
	
	/// <summary>
	/// Restores the finger rotation recorded when the line reached this square.
	/// </summary>
	private void AngleFingerBackingUp(Transform hit) {
		if (hit.GetComponent<SqrSc>() .PrevFingerDirec =="U"){
			Finger .transform.eulerAngles =new Vector3(0,0,0);
		}else if ( hit.GetComponent<SqrSc>().PrevFingerDirec == "D") {
			Finger .transform.eulerAngles =new Vector3(0,0,180);
		}else if ( hit.GetComponent<SqrSc>().PrevFingerDirec == "L") {
			Finger .transform.eulerAngles =new Vector3(0,0,-90);
		}else if ( hit.GetComponent<SqrSc>().PrevFingerDirec == "R") {
			Finger .transform.eulerAngles =new Vector3(0,0,90);
		}
	}
	/// <summary>
	/// Multiplying by 1.0f forces float division: 6 of 24 gives 0.25, shown as 25 %.
	/// </summary>
	private void PercentageFill() {
		PercentageFilledTxt.text =(int) ((manager.SqrLineList.Count* 1.0f /manager.FilledSqr.Count ) * 100 ) +" %";
	}
	/// <summary>
	/// Cuts the line back to hit: for [A,B,C,D] and hit B, index is 1, so D, C and B are removed
	/// with their outgoing lines, and B is appended again to give [A,B].
	/// </summary>
	private void CheckIfSqrInLine(Transform hit) {
		int index = manager.SqrLineList.IndexOf(hit.transform);
	 	int removeCount = manager.SqrLineList.Count - index;
		for (int f = 0; f < removeCount; f++) {
			foreach (Transform T in manager.SqrLineList[manager.SqrLineList.Count -1].GetComponent<SqrSc>().Connections) {
				T.gameObject.SetActive(false);
			}
			manager.SqrLineList.Remove( manager.SqrLineList[manager.SqrLineList.Count -1]);
		}
		manager.SqrLineList.Add(hit.transform);
		PrevObj =  hit.transform.gameObject;
	}
	/// <summary>
	/// Advances LevelSelected; GameOver makes Update show the end panel after a short delay.
	/// </summary>
	private void Solved() {
		manager.SubmitScore();
		if (Application.loadedLevelName!= "MainClassic")
		Finger.GetComponent<FingerSC>().enabled = true;
		PlayerPrefs.SetInt("LevelSelected",PlayerPrefs.GetInt("LevelSelected") +1);
		manager.GameOver = true;
		GameOver = true;
	}

	/// <summary>
	/// Compares the last segment with the move to hit, so it must run before hit is added; a
	/// vertical segment followed by a horizontal move plays TurnsFX[0], the reverse TurnsFX[1].
	/// </summary>
	private void CheckIfTurn() {
		if (manager.SqrLineList.Count >= 2)
			if(Mathf.Abs( manager.SqrLineList[manager.SqrLineList.Count -1].position.x - manager.SqrLineList[manager.SqrLineList.Count -2].position.x ) <= 0.1f){

				if (Mathf.Abs( manager.SqrLineList[manager.SqrLineList.Count -1].position.x - HitTr.transform.position.x)>0.1f)
					manager.TurnsFX[0].Play();
			}
			else if (Mathf.Abs(manager.SqrLineList[manager.SqrLineList.Count -1].position.y - manager.SqrLineList[manager.SqrLineList.Count -2].position.y ) <= 0.1f)
				if (Mathf.Abs( manager.SqrLineList[manager.SqrLineList.Count -1].position.y - HitTr.transform.position.y)>0.1f)
					manager.TurnsFX[1].Play();
	}
	/// <summary>
	/// Runs on every square, but only the pressed one has MouseDown set.
	/// </summary>
	void Update () {
		if (MouseDown) {
			MousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			MousePos = new Vector3 (MousePos.x, MousePos.y, 0);
			
			// A zero direction turns the raycast into a test of which collider lies under the
			// pointer.
			RaycastHit2D hit = Physics2D.Raycast(MousePos, new Vector3(0,0,0));
			FingerTrace.position = MousePos;
			if (hit && hit.transform != PrevObj.transform) {
				if (manager.GameOver)
					return;
				// The end point may only be entered as the last missing square: with 20 filled
				// squares the line must already hold 19.
				if (hit.transform.GetComponent<SqrSc>().EndPoint  && manager.FilledSqr.Count -1 != manager.SqrLineList.Count){
					GeneralMssgTxt.text = "Fill the entire grid";
					GeneralMssg.SetActive(true);
					return;
				}
				// Only a neighbour of the line's last square is accepted.
				if (PrevObj.GetComponent<SqrSc>().SurroundingList.Contains(hit.transform.gameObject)){
					manager.MoveFX.Play();
					manager.NumberOfMoves++;
				if (!hit.transform.GetComponent<SqrSc>().StartPoint)
					Finger .transform.position = hit.transform.position;
				else
					Finger .transform.position = new Vector3(40,0,0);
					// CheckIfTurn and Angle read the old PrevObj and last entry, so PrevObj moves
					// only after them.
					if (!manager.SqrLineList.Contains(hit.transform)){
						HitTr = hit.transform.gameObject;
						CheckIfTurn();
		
						manager.SqrLineList.Add(hit.transform);
						PercentageFill();
						Angle();
						PrevObj = hit.transform.gameObject;
						if (hit.transform.GetComponent<SqrSc>().EndPoint && manager.FilledSqr.Count == manager.SqrLineList.Count)
						{
							print("Solved");
							Solved();
							return;
						}
					}else {
						// Moving onto a square already in the line cuts the line back to it.
						CheckIfSqrInLine(hit.transform);
						AngleFingerBackingUp(hit.transform);
						PercentageFill();
						return;
					}
				}else
					return;
			}
		} 
		
		// Waits 0.4 seconds after solving, shows the end panel once, and swaps Next for RateUs
		// when LevelSelected has gone past the scripted levels.
		if (GameOver) {
			GameEndTimer += Time.deltaTime;
			if (GameEndTimer > 0.4f) {
				GameOverObj.SetActive(true);
				manager.GameOverFX.Play();
				if (PlayerPrefs.GetInt("LevelSelected") > ScriptedLevels.childCount) {
					RateUs.SetActive(true);
					Next.SetActive(false);
				}
				GameOver = false;
			}
		}
	}
}
