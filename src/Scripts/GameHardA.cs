/*
 * Runs a sliding-tile puzzle on a 6 by 6 grid whose cells 1 to 36 are numbered row by row, with
 * tiles labelled by letters and one empty cell. Start shuffles tiles 1 to 35 into an
 * even-inversion order, leaves cell 36 empty and binds each cell to the scene objects named by its
 * number and by "T" plus its number. The B buttons store a selected cell in tempNumb, and each
 * frame Update lets the arrow keys or a swipe move that tile into an adjacent empty cell, which
 * clears the selection. After input the grid is checked for solved order, and a start counter kept
 * in PlayerPrefs shows an interstitial ad on every third start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameHardA : MonoBehaviour {

	//Colors
	private Color startColor;
	/// <summary>
	/// startColor paints the tiles and moveColor paints the empty cell; GetColor always makes them
	/// different.
	/// </summary>
	private Color moveColor;

	//Number block
	private int[] numbs = new int[37];

	//Block Image
	private Image[] blockImage = new Image[37];

	//Block Text
	private Text[] blockText = new Text[37];

	//Move block position
	public int tempNumb;

	//Move block boolean, to reduce "jump" block
	private bool A1, A2, A3, A4, A5, A6;

	//Game Over
	private bool gameOver;

	//Game Over Text UI
	public Text gameOverText;

	//Game Over Image UI
	public Image gameOverImage;

	//Move counter
	private int moveCounter;

	//Get alphabets
	private string tempString;
	/// <summary>
	/// Shared with GetAlphabets: a caller puts a tile number in tempInt and reads the label back
	/// from tempString.
	/// </summary>
	private int tempInt;

	//Ads
	private int countStart;
	/// <summary>
	/// findAds stays false until an object named "Ads" exists, so Update keeps looking each frame
	/// and only uses admob after that.
	/// </summary>
	private GameObject ads;
	private AdBanner admob;
	private bool findAds;

	//Touch position, first position
	private Vector3 fp;

	//Touch position, last position
	private Vector3 lp;

	//Touch moving distance
	private float dragDistance;

	//Touch On
	public bool touchOn;

	// Use this for initialization
	public void Start () {
		//Hide Game Over Image
		gameOverImage.gameObject.SetActive (false);

		//Calculate moving distance
		dragDistance = Screen.height * 5 / 100;

		//Ads counter
		countStart = PlayerPrefs.GetInt ("countStart");
		// The count survives scene reloads; each start adds one, and Update sets it back to 0 when
		// it shows an ad.
		countStart++;
		PlayerPrefs.SetInt ("countStart", countStart);

		//Generate color
		GetColor ();

		//Reset counter
		moveCounter = 0;

		//Set game over to false
		gameOver = false;
		
		//Generate random number
		for (int c = 1; c < 36; c++) {
			// The integer Random.Range excludes its upper bound, so each draw is 1 to 35.
			numbs [c] = Random.Range (1, 36);

			// The inner loop compares the new draw with every earlier cell down to numbs[0], which
			// holds 0 and never matches; on a duplicate, c-- cancels the loop's c++ so the same
			// cell is drawn again, leaving cells 1 to 35 holding each of 1 to 35 exactly once.
			if (c > 1 && c <= 36) {
				int i = c;
				do {
					if (numbs [c] == numbs [i - 1]) {
						c--; break;
					}
						i--;
				} while (i > 0);
			}
		}
		
		//Swap the first two blocks when the inversions are odd, so that the puzzle can be solved
		int inversions = 0;
		// Counts pairs among cells 1 to 35 where a larger tile comes before a smaller one; the
		// empty cell 36 is not included.
		for (int c = 1; c < 36; c++) {
			for (int i = c + 1; i < 36; i++) {
				if (numbs [c] > numbs [i]) {
					inversions++;
				}
			}
		}
		// Swapping two neighbouring tiles changes the count by exactly one, so an odd count such
		// as 17 becomes 16 or 18.
		if (inversions % 2 != 0) {
			int swap = numbs [1];
			numbs [1] = numbs [2];
			numbs [2] = swap;
		}
		
		// Cell 36, the bottom-right corner, starts empty; moves only go into a cell holding 0.
		numbs [36] = 0;

		//Set UI
		for (int c = 1; c < numbs.Length; c++) {
			// Cell c uses the active scene objects named c and "T" plus c, so the scene must hold
			// all 36 pairs under those names.
			GameObject tempImage = GameObject.Find(c.ToString());
			blockImage[c] = tempImage.GetComponent<Image>();
			blockImage[c].color = startColor;
			GameObject tempText = GameObject.Find("T"+c);
			blockText[c] = tempText.GetComponent<Text>();
			tempInt=numbs[c];
			// For cell 36 tempInt is 0, which GetAlphabets ignores, so the label of cell 35 is
			// kept; the blanking below overwrites it.
			GetAlphabets();
			blockText[c].text = tempString;
		}
		blockImage [36].color = moveColor;
		blockText [36].text = string.Empty;
	}

	//Constantly check ads because ads have loading function.
	private void Update() {
		// Searched every frame because the ad object may appear only after loading.
		if (!findAds) {
			ads = GameObject.Find ("Ads");
			if (ads != null) {
				admob = ads.GetComponent<AdBanner> ();
				findAds = true;
			}
		}

		//Every 3 times of clicking replay
		if (countStart >= 3 && findAds) {
			// With counts 1, 2, 3 on three starts, the third reaches the threshold; resetting
			// first makes the ad show once, not on every frame.
			countStart = 0;
			PlayerPrefs.SetInt ("countStart", countStart);
			admob.ShowInter ();
		}

		//Game not over
		if (!gameOver) {
			//Keyboard
			if (Input.GetKey (KeyCode.UpArrow))
				MoveUp ();
			// GetKey stays true every frame a key is held, but a successful move resets tempNumb
			// to 0, so one held key moves the selected tile one step only.
			if (Input.GetKey (KeyCode.DownArrow))
				MoveDown ();
			if (Input.GetKey (KeyCode.RightArrow))
				MoveRight ();
			if (Input.GetKey (KeyCode.LeftArrow))
				MoveLeft ();

			//Touch
			TouchInput ();
			// Checked after input so a winning move is seen in the same frame; once gameOver is
			// set, keys, swipes and this check all stop.
			CheckGameOver ();
		}


		//Call back the android back button
		if (Input.GetKey (KeyCode.Escape)) {
			// Escape still works after the puzzle is solved, since it sits outside the gameOver
			// test.
			MainMenu ();
		}

	}

	//Generate random color
	private void GetColor() {
		// Both values are 1 to 7; the loop redraws the second until it differs from the first.
		int tempColor = Random.Range (1, 8);
		int tempColor2;

		do { 
			tempColor2 = Random.Range (1, 8);
			} while (tempColor2 == tempColor);

		// Each value from 1 to 7 sets exactly one of the seven colors.
		if (tempColor == 1) {
			startColor = Color.blue;
		}
		if (tempColor == 2) {
			startColor = Color.yellow;
		}
		if (tempColor == 3) {
			startColor = Color.red;
		}
		if (tempColor == 4) {
			startColor = Color.black;
		}
		if (tempColor == 5) {
			startColor = Color.green;
		}
		if (tempColor == 6) {
			startColor = Color.cyan;
		}
		if (tempColor == 7) {
			startColor = Color.magenta;
		}

		if (tempColor2 == 1) {
			moveColor = Color.blue;
		}
		if (tempColor2 == 2) {
			moveColor = Color.yellow;
		}
		if (tempColor2 == 3) {
			moveColor = Color.red;
		}
		if (tempColor2 == 4) {
			moveColor = Color.black;
		}
		if (tempColor2 == 5) {
			moveColor = Color.green;
		}
		if (tempColor2 == 6) {
			moveColor = Color.cyan;
		}
		if (tempColor2 == 7) {
			moveColor = Color.magenta;
		}
	}
	//Blob Button
	public void B1(){
		// The buttons only record the selected cell; nothing moves until a key or swipe calls a
		// Move method.
		tempNumb = 1;
	}
	public void B2(){
		tempNumb = 2;
	}
	public void B3(){
		tempNumb = 3;
	}
	public void B4(){
		tempNumb = 4;
	}
	public void B5(){
		tempNumb = 5;
	}
	public void B6(){
		tempNumb = 6;
	}
	public void B7(){
		tempNumb = 7;
	}
	public void B8(){
		tempNumb = 8;
	}
	public void B9(){
		tempNumb = 9;
	}
	public void B10(){
		tempNumb = 10;
	}
	public void B11(){
		tempNumb = 11;
	}
	public void B12(){
		tempNumb = 12;
	}
	public void B13(){
		tempNumb = 13;
	}
	public void B14(){
		tempNumb = 14;
	}
	public void B15(){
		tempNumb = 15;
	}
	public void B16(){
		tempNumb = 16;
	}
	public void B17(){
		tempNumb = 17;
	}
	public void B18(){
		tempNumb = 18;
	}
	public void B19(){
		tempNumb = 19;
	}
	public void B20(){
		tempNumb = 20;
	}
	public void B21(){
		tempNumb = 21;
	}
	public void B22(){
		tempNumb = 22;
	}
	public void B23(){
		tempNumb = 23;
	}
	public void B24(){
		tempNumb = 24;
	}
	public void B25(){
		tempNumb = 25;
	}
	public void B26(){
		tempNumb = 26;
	}
	public void B27(){
		tempNumb = 27;
	}
	public void B28(){
		tempNumb = 28;
	}
	public void B29(){
		tempNumb = 29;
	}
	public void B30(){
		tempNumb = 30;
	}
	public void B31(){
		tempNumb = 31;
	}
	public void B32(){
		tempNumb = 32;
	}
	public void B33(){
		tempNumb = 33;
	}
	public void B34(){
		tempNumb = 34;
	}
	public void B35(){
		tempNumb = 35;
	}
	public void B36(){
		tempNumb = 36;
	}

	//Move Up: keyboard, touch, and buttons
	private void MoveUp() {
		// A cell sits six below the one above it, so up targets tempNumb - 6; tempNumb > 6 keeps
		// the top row in the grid, e.g. a tile in 14 moves to 8 when 8 is empty.
		if (tempNumb > 6 && numbs [tempNumb - 6] == 0 && tempNumb != 0) {
			numbs [tempNumb - 6] = numbs [tempNumb];
			// tempInt must be set before GetAlphabets so the moved tile keeps its own label.
			tempInt = numbs [tempNumb - 6];
			numbs [tempNumb] = 0;
			blockImage [tempNumb - 6].color = startColor;
			blockImage [tempNumb].color = moveColor;
			GetAlphabets ();
			blockText [tempNumb - 6].text = tempString;
			blockText [tempNumb].text = string.Empty;
			// Clearing the selection means the next move needs another button press.
			tempNumb = 0;
			moveCounter++;
		}
	}

	//Move Down: keyboard, touch, and buttons
	private void MoveDown() {
		// The bottom row, 31 to 36, cannot move down; tempNumb != 0 blocks a move with no
		// selection, since numbs[6] may be 0.
		if (tempNumb < 31 && numbs [tempNumb + 6] == 0 && tempNumb != 0) {
			numbs [tempNumb + 6] = numbs [tempNumb];
			tempInt = numbs [tempNumb + 6];
			numbs [tempNumb] = 0;
			blockImage [tempNumb + 6].color = startColor;
			blockImage [tempNumb].color = moveColor;
			GetAlphabets ();
			blockText [tempNumb + 6].text = tempString;
			blockText [tempNumb].text = string.Empty;
			tempNumb = 0;
			moveCounter++;
		}
	}

	//Move Right: keyboard, touch, and buttons
	private void MoveRight() {
		// Cleared on each call so an earlier result cannot allow this move.
		A1 = false;
		A2 = false;
		A3 = false;
		A4 = false;
		A5 = false;
		A6 = false;

		// Each test covers one row minus its last column, so cells 6, 12, 18, 24, 30 and 36 never
		// move right and, e.g., 6 never wraps to 7.
		if (tempNumb >= 1 && tempNumb < 6 && numbs [tempNumb + 1] == 0 && tempNumb != 0)
			A1 = true;
		if (tempNumb >= 7 && tempNumb < 12 && numbs [tempNumb + 1] == 0 && tempNumb != 0)
			A2 = true;
		if (tempNumb >= 13 && tempNumb < 18 && numbs [tempNumb + 1] == 0 && tempNumb != 0)
			A3 = true;
		if (tempNumb >= 19 && tempNumb < 24 && numbs [tempNumb + 1] == 0 && tempNumb != 0)
			A4 = true;
		if (tempNumb >= 25 && tempNumb < 30 && numbs [tempNumb + 1] == 0 && tempNumb != 0)
			A5 = true;
		if (tempNumb >= 31 && tempNumb < 36 && numbs [tempNumb + 1] == 0 && tempNumb != 0)
			A6 = true;

			
		if (A1 || A2 || A3 || A4 || A5 || A6) {
			numbs [tempNumb + 1] = numbs [tempNumb];
			numbs [tempNumb] = 0;
			blockImage [tempNumb + 1].color = startColor;
			blockImage [tempNumb].color = moveColor;
			tempInt = numbs [tempNumb + 1];
			GetAlphabets ();
			blockText [tempNumb + 1].text = tempString;
			blockText [tempNumb].text = string.Empty;
			tempNumb = 0;
			moveCounter++;
		}
	}

	//Move Left: keyboard, touch, and buttons
	private void MoveLeft() {
		A1 = false;
		A2 = false;
		A3 = false;
		A4 = false;
		A5 = false;
		A6 = false;

		// Mirror of MoveRight: cells 1, 7, 13, 19, 25 and 31 never move left, so 7 cannot wrap to
		// 6, and with tempNumb 0 every range fails.
		if (tempNumb <= 6 && tempNumb > 1 && numbs [tempNumb - 1] == 0 && tempNumb != 0)
				A1 = true;
		if (tempNumb <= 12 && tempNumb > 7 && numbs [tempNumb - 1] == 0 && tempNumb != 0)
				A2 = true;
		if (tempNumb <= 18 && tempNumb > 13 && numbs [tempNumb - 1] == 0 && tempNumb != 0)
				A3 = true;
		if (tempNumb <= 24 && tempNumb > 19 && numbs [tempNumb - 1] == 0 && tempNumb != 0)
				A4 = true;
		if (tempNumb <= 30 && tempNumb > 25 && numbs [tempNumb - 1] == 0 && tempNumb != 0)
				A5 = true;
		if (tempNumb <= 36 && tempNumb > 31 && numbs [tempNumb - 1] == 0 && tempNumb != 0)
				A6 = true;

			if (A1 || A2 || A3 || A4 || A5 || A6) {
			numbs [tempNumb - 1] = numbs [tempNumb];
			numbs [tempNumb] = 0;
			blockImage [tempNumb - 1].color = startColor;
			blockImage [tempNumb].color = moveColor;
			tempInt = numbs [tempNumb - 1];
			GetAlphabets ();
			blockText [tempNumb - 1].text = tempString;
			blockText [tempNumb].text = string.Empty;
			tempNumb = 0;
			moveCounter++;
		}
	}

	//Get alphabets from number
	private void GetAlphabets() {
		// Maps 1 to 26 onto A to Z and 27 to 35 onto doubled letters; any other value, such as 0,
		// leaves tempString unchanged.
		if (tempInt==1) {
			tempString="A";
		}
		if (tempInt==2) {
			tempString="B";
		}
		if (tempInt==3) {
			tempString="C";
		}
		if (tempInt==4) {
			tempString="D";
		}
		if (tempInt==5) {
			tempString="E";
		}
		if (tempInt==6) {
			tempString="F";
		}
		if (tempInt==7) {
			tempString="G";
		}
		
		if (tempInt==8) {
			tempString="H";
		}
		if (tempInt==9) {
			tempString="I";
		}
		if (tempInt==10) {
			tempString="J";
		}
		if (tempInt==11) {
			tempString="K";
		}
		if (tempInt==12) {
			tempString="L";
		}
		if (tempInt==13) {
			tempString="M";
		}
		if (tempInt==14) {
			tempString="N";
		}
		
		if (tempInt==15) {
			tempString="O";
		}
		if (tempInt==16) {
			tempString="P";
		}
		if (tempInt==17) {
			tempString="Q";
		}
		if (tempInt==18) {
			tempString="R";
		}
		if (tempInt==19) {
			tempString="S";
		}
		if (tempInt==20) {
			tempString="T";
		}
		if (tempInt==21) {
			tempString="U";
		}
		
		if (tempInt==22) {
			tempString="V";
		}
		if (tempInt==23) {
			tempString="W";
		}
		if (tempInt==24) {
			tempString="X";
		}
		if (tempInt==25) {
			tempString="Y";
		}
		if (tempInt==26) {
			tempString="Z";
		}
		if (tempInt==27) {
			tempString="AA";
		}
		if (tempInt==28) {
			tempString="BB";
		}
		if (tempInt==29) {
			tempString="CC";
		}
		if (tempInt==30) {
			tempString="DD";
		}
		if (tempInt==31) {
			tempString="EE";
		}
		if (tempInt==32) {
			tempString="FF";
		}
		if (tempInt==33) {
			tempString="GG";
		}
		if (tempInt==34) {
			tempString="HH";
		}
		if (tempInt==35) {
			tempString="II";
		}
	}

	//Touch to move.
	private void TouchInput() {
		// Only single-finger touches count: fp is taken on Began, lp follows the finger, and Ended
		// decides the direction.
		if (Input.touchCount == 1) {
			touchOn=true;
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Began) {
				fp = touch.position;
				lp = touch.position;
			} 
			else if (touch.phase == TouchPhase.Moved) {
				lp = touch.position;
			} 
			else if (touch.phase == TouchPhase.Ended) {
				lp = touch.position;
				// The swipe must travel more than dragDistance, 5 percent of screen height in
				// whole pixels, e.g. 1920 * 5 / 100 = 96.
				if (Mathf.Abs (lp.x - fp.x) > dragDistance || Mathf.Abs (lp.y - fp.y) > dragDistance) {
					// The longer axis wins; screen y grows upward, so a swipe up calls MoveUp.
					if (Mathf.Abs (lp.x - fp.x) > Mathf.Abs (lp.y - fp.y)) {
						if ((lp.x > fp.x)) {
							MoveRight ();
							touchOn=false;
						}
						else {
							MoveLeft ();
							touchOn=false;
						}
					} else {
						if ((lp.y > fp.y)) {
							MoveUp ();
							touchOn=false;
						} else {
							MoveDown ();
							touchOn=false;
						}
					}
				} else {
					touchOn=false;
				}
			}
		}
	}

	//Check game over
	private void CheckGameOver() {
		//Check if number is inline with the index number
		int gameOverCounter = 35;
		// Counts cells 1 to 35 whose tile equals the cell index; the counter reaches 0 only when
		// all 35 match.
		for (int c = 1; c < 36; c++) {
			if (c == numbs [c]) {
				gameOverCounter--;
			}
		}
		if (gameOverCounter == 0) {
			gameOver = true;
			gameOverImage.gameObject.SetActive(true);
			gameOverText.text = "Congratulations.\n\nYou have completed the puzzle.\n\nPress Restart to start a new game.";
			Debug.Log ("GameOver");
		}
	}

	//Exit game over
	public void CloseGameOver() {
		// Only hides the panel; gameOver stays true, so moves stay disabled.
		gameOverImage.gameObject.SetActive (false);
	}

	//Button
	public void MainMenu() {
		SceneManager.LoadScene ("mainmenu");
	}
}
