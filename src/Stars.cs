/*
 * Rates a finished level with one to three stars from its move count, then reveals the star
 * children one by one. StarsSysFunC must be called first to set the count and Lock1, which Update
 * then consumes at one star every 0.3 seconds.
 */
using UnityEngine;
using UnityEngine.UI ;
public class Stars : MonoBehaviour {
	public int NumberOfMoves;
	public Transform Level;
	float timer;
	public bool Lock1;
	int counter;
	int NumberOfStars;
	public Text FinalTxt;
	public string[] FinalTxtA = new string[4];
	void Start () {
	
	}
	
	public void StarsSysFunC () {
		FinalTxtA[0] = "Good!";
		FinalTxtA[1] = "Excellent!";
		FinalTxtA[2] = "Awesome!";
		FinalTxtA[3] = "Fantastic!";
		counter = 0;
	
		// Thresholds scale with the number of squares: with 20 squares, over 90 moves gives one
		// star, over 70 two, otherwise three.
		if (NumberOfMoves > Level.FindChild("Squares").transform.childCount * 4.5f) {
			NumberOfStars = 1;
			Lock1 = true;
			FinalTxt.text =  FinalTxtA[0];
		}else if (NumberOfMoves > (Level.FindChild("Squares").transform.childCount * 3.5f)) {
			NumberOfStars = 2;
			Lock1 = true;
			FinalTxt.text = FinalTxtA[1];
		}else if (NumberOfMoves <= Level.FindChild("Squares").transform.childCount * 3.5f){
			NumberOfStars = 3;
			Lock1 = true;
			FinalTxt.text = FinalTxtA[UnityEngine.Random.Range(2,4)];
		}
	}
	/// <summary>
	/// counter indexes the child to show; Lock1 clears once NumberOfStars children are active.
	/// </summary>
	void Update () {
		if (Lock1) {
			timer += Time.deltaTime;
			if (timer > 0.3f){
				timer = 0;
				transform.GetChild(counter).gameObject.SetActive(true);
				if (counter +1  >= NumberOfStars) {
					Lock1 = false;
				}
				counter ++;
			}
		}
	}
}
