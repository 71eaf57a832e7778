/*
 * Runs the same shuffled 4x4 sliding puzzle as GameEasyA, but labels tiles 1 to 15 with their
 * numbers instead of letters. numbs keeps the board in slots 1 to 16 with 0 as the blank. Start
 * shuffles it into a solvable order and binds scene cells and colours. Update sends arrow keys and
 * swipes to the Move methods, which slide the tile chosen through B1 to B16 into the adjacent
 * blank. Play ends when CheckGameOver finds 1 to 15 in reading order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameEasyN : MonoBehaviour {

	// Variables.
	public int tempNumb;
	Color startColor;
	Color moveColor;
	private bool A1, A2, A3, A4;
	/// <summary>
	/// Board in reading order, slots 1 to 16, 0 marking the blank; slot 0 stays 0.
	/// </summary>
	private int[] numbs = new int[17];
	Image[] blockImage = new Image[17];
	Text[] blockText = new Text[17];
	bool gameOver;
	int moveCounter;
	/// <summary>
	/// Shared with GameEasyA through the same PlayerPrefs key, so starts of either scene add to one
	/// count.
	/// </summary>
	int countStart;

	GameObject ads;
	AdBanner admob;

	bool findAds;

	// Touch movement.
	private Vector3 fp;
	private Vector3 lp;
	private float dragDistance;
	public Text gameOverText;
	public Image gameOverImage;
	public bool touchOn;

	public void Start () {
		gameOverImage.gameObject.SetActive (false);
		// Truncating integer math: a 1920-pixel screen gives a 96-pixel swipe threshold.
		dragDistance = Screen.height * 5 / 100;

		countStart = PlayerPrefs.GetInt ("countStart");
		countStart++;
		PlayerPrefs.SetInt ("countStart", countStart);

		GetColor ();
		moveCounter = 0;
		gameOver = false;

		// Draws 1 to 15 into slots 1 to 15, retrying each value until no earlier slot holds it.
		for (int i = 1; i < 16; i++) {
			bool duplicate;
			do {
				duplicate = false;
				numbs [i] = Random.Range (1, 16);
				if (i > 1) {
					for (int a = i; a > 0; a--) {
						if (numbs [i] == numbs [a - 1]) {
							duplicate = true;
							break;
						}
					}
				}
			} while(duplicate);
		}
		// An odd inversion count would make the puzzle unsolvable with the blank bottom-right;
		// swapping slots 1 and 2 shifts the count by one and makes it even.
		int inversions = 0;
		for (int i = 1; i < 16; i++) {
			for (int j = i + 1; j < 16; j++) {
				if (numbs [i] > numbs [j]) {
					inversions++;
				}
			}
		}
		if (inversions % 2 != 0) {
			int swap = numbs [1];
			numbs [1] = numbs [2];
			numbs [2] = swap;
		}
		numbs [16] = 0;

		// Looks up cell objects "1" to "16" and texts "T1" to "T16" by name and writes each tile's
		// number.
		for (int i = 1; i < numbs.Length; i++) {
			GameObject block = GameObject.Find (i.ToString ());
			blockImage [i] = block.GetComponent<Image> ();
			blockImage [i].color = startColor;
			GameObject textObject = GameObject.Find ("T" + i);
			blockText [i] = textObject.GetComponent<Text> ();
			blockText [i].text = numbs [i].ToString ();
		}
		// The loop wrote "0" into cell 16; this clears it and gives the blank its own colour.
		blockImage [16].color = moveColor;
		blockText [16].text = string.Empty;
	}

	void Update() {
		if (!findAds) {
			ads = GameObject.Find ("Ads");
			if (ads != null) {
				admob = ads.GetComponent<AdBanner> ();
				findAds = true;
			}
		}
		// Fires once the start count reaches three and Ads has been found, then resets the stored
		// count.
		if (countStart >= 3 && findAds) {
			countStart = 0;
			PlayerPrefs.SetInt ("countStart", countStart);
			admob.ShowInter ();
		}

		// A held key repeats each frame, but the cleared selection limits it to one move.
		if (!gameOver) {
			if (Input.GetKey (KeyCode.UpArrow)) {
				MoveUp ();
			} if (Input.GetKey (KeyCode.DownArrow)) {
				MoveDown ();
			} if (Input.GetKey (KeyCode.RightArrow)) {
				MoveRight ();
			} if (Input.GetKey (KeyCode.LeftArrow)) {
				MoveLeft ();
			}

			TouchInput ();
			CheckGameOver ();
		}

		if (Input.GetKey (KeyCode.Escape)) {
			MainMenu ();
		}
	}

	/// <summary>
	/// Two different random colours out of seven, for tiles and blank.
	/// </summary>
	void GetColor() {
		int colorOne = Random.Range (1, 8);
		int colorTwo;
		do {
			colorTwo = Random.Range (1, 8);
		} while(colorTwo == colorOne);
		if (colorOne == 1) {
			startColor = Color.blue;
		} if (colorOne == 2) {
			startColor = Color.yellow;
		} if (colorOne == 3) {
			startColor = Color.red;
		} if (colorOne == 4) {
			startColor = Color.black;
		} if (colorOne == 5) {
			startColor = Color.green;
		} if (colorOne == 6) {
			startColor = Color.cyan;
		} if (colorOne == 7) {
			startColor = Color.magenta;
		} 
		if (colorTwo == 1) {
			moveColor = Color.blue;
		} if (colorTwo == 2) {
			moveColor = Color.yellow;
		} if (colorTwo == 3) {
			moveColor = Color.red;
		} if (colorTwo == 4) {
			moveColor = Color.black;
		} if (colorTwo == 5) {
			moveColor = Color.green;
		} if (colorTwo == 6) {
			moveColor = Color.cyan;
		} if (colorTwo == 7) {
			moveColor = Color.magenta;
		}
	}

	/// <summary>
	/// Cell selection handlers; each stores its cell index.
	/// </summary>
	public void B1() {
		tempNumb = 1;
	} public void B2() {
		tempNumb = 2;
	} public void B3() {
		tempNumb = 3;
	} public void B4() {
		tempNumb = 4;
	} public void B5() {
		tempNumb = 5;
	} public void B6() {
		tempNumb = 6;
	} public void B7() {
		tempNumb = 7;
	} public void B8() {
		tempNumb = 8;
	} public void B9() {
		tempNumb = 9;
	} public void B10() {
		tempNumb = 10;
	} public void B11() {
		tempNumb = 11;
	} public void B12() {
		tempNumb = 12;
	} public void B13() {
		tempNumb = 13;
	} public void B14() {
		tempNumb = 14;
	} public void B15() {
		tempNumb = 15;
	} public void B16() {
		tempNumb = 16;
	}

	/// <summary>
	/// Slides up to index minus 4 when the selection is below row one and that cell is blank.
	/// </summary>
	void MoveUp () {
		if (tempNumb > 4 && numbs [tempNumb - 4] == 0 && tempNumb != 0) {
			numbs [tempNumb - 4] = numbs [tempNumb];
			numbs [tempNumb] = 0;
			blockImage [tempNumb - 4].color = startColor;
			blockImage [tempNumb].color = moveColor;
			blockText [tempNumb - 4].text = numbs [tempNumb - 4].ToString ();
			blockText [tempNumb].text = string.Empty;
			tempNumb = 0;
			moveCounter++;
		}
	}

	/// <summary>
	/// Slides down to index plus 4; tempNumb &lt; 13 keeps the index within 16.
	/// </summary>
	void MoveDown () {
		if (tempNumb < 13 && numbs [tempNumb + 4] == 0 && tempNumb != 0) {
			numbs [tempNumb + 4] = numbs [tempNumb];
			numbs [tempNumb] = 0;
			blockImage [tempNumb + 4].color = startColor;
			blockImage [tempNumb].color = moveColor;
			blockText [tempNumb + 4].text = numbs [tempNumb + 4].ToString ();
			blockText [tempNumb].text = string.Empty;
			tempNumb = 0;
			moveCounter++;
		}
	}

	/// <summary>
	/// Row tests skip cells 4, 8, 12 and 16 so a tile cannot wrap to the next row.
	/// </summary>
	void MoveRight () {
		A1 = false;
		A2 = false;
		A3 = false;
		A4 = false;
		if (tempNumb >= 1 && tempNumb < 4 && numbs [tempNumb + 1] == 0 && tempNumb != 0) {
			A1 = true;
		} if (tempNumb >= 5 && tempNumb < 8 && numbs [tempNumb + 1] == 0 && tempNumb != 0) {
			A2 = true;
		} if (tempNumb >= 9 && tempNumb < 12 && numbs [tempNumb + 1] == 0 && tempNumb != 0) {
			A3 = true;
		} if (tempNumb >= 13 && tempNumb < 16 && numbs [tempNumb + 1] == 0 && tempNumb != 0) {
			A4 = true;
		} if(A1 || A2 || A3 || A4) {
			numbs [tempNumb + 1] = numbs [tempNumb];
			numbs [tempNumb] = 0;
			blockImage [tempNumb + 1].color = startColor;
			blockImage [tempNumb].color = moveColor;
			blockText [tempNumb + 1].text = numbs [tempNumb + 1].ToString ();
			blockText [tempNumb].text = string.Empty;
			tempNumb = 0;
			moveCounter++;
		}
	}

	/// <summary>
	/// Row tests skip cells 1, 5, 9 and 13 for the same reason.
	/// </summary>
	void MoveLeft () {
		A1 = false;
		A2 = false;
		A3 = false;
		A4 = false;
		if (tempNumb <= 4 && tempNumb > 1 && numbs [tempNumb - 1] == 0 && tempNumb != 0) {
			A1 = true;
		} if (tempNumb <= 8 && tempNumb > 5 && numbs [tempNumb - 1] == 0 && tempNumb != 0) {
			A2 = true;
		} if (tempNumb <= 12 && tempNumb > 9 && numbs [tempNumb - 1] == 0 && tempNumb != 0) {
			A3 = true;
		} if (tempNumb <= 16 && tempNumb > 13 && numbs [tempNumb - 1] == 0 && tempNumb != 0) {
			A4 = true;
		} if(A1 || A2 || A3 || A4) {
			numbs [tempNumb - 1] = numbs [tempNumb];
			numbs [tempNumb] = 0;
			blockImage [tempNumb - 1].color = startColor;
			blockImage [tempNumb].color = moveColor;
			blockText [tempNumb - 1].text = numbs [tempNumb - 1].ToString ();
			blockText [tempNumb].text = string.Empty;
			tempNumb = 0;
			moveCounter++;
		}
	}

	/// <summary>
	/// Swipe direction comes from the longer axis between the Began and Ended points; shorter
	/// swipes are ignored.
	/// </summary>
	void TouchInput() {
		if (Input.touchCount == 1) {
			touchOn = true;
			Touch touch = Input.GetTouch(0);

			if (touch.phase == TouchPhase.Began)
			{
				fp = touch.position;
				lp = touch.position;
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				lp = touch.position;
			}
			else if (touch.phase == TouchPhase.Ended)
			{
				lp = touch.position;
				if(Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance) {//It's a drag
					if(Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y)) {//Horizontal movement
						if((lp.x > fp.x)) {
							 MoveRight();
							touchOn = false;
						} else {
							MoveLeft();
							touchOn = false;
						}
					} else {//Vertical movement
						if(lp.y > fp.y) {
							MoveUp();
							touchOn = false;
						} else {
							MoveDown();
							touchOn = false;
						}
					}
				} else {
					touchOn = false;
				}
			}
		}
	}

	/// <summary>
	/// Solved when all of slots 1 to 15 equal their index; one misplaced pair leaves numbCount at
	/// 2.
	/// </summary>
	void CheckGameOver() {
		int numbCount = 15;
		for (int i = 1; i < 16; i++) {
			if (i == numbs [i]) {
				numbCount --;
			}
		}
		if (numbCount == 0) {
			gameOver = true;
			gameOverImage.gameObject.SetActive (true);
			gameOverText.text = "Congratulations.\n\nYou have completed the puzzle.\n\nPress Restart to start a new game.";

			Debug.Log ("GameOver");
		}
	}

	/// <summary>
	/// Hides the message only; gameOver stays true.
	/// </summary>
	public void CloseGameOver() {
		gameOverImage.gameObject.SetActive (false);
	}

	public void MainMenu() {
		SceneManager.LoadScene ("mainmenu");
	}
}
