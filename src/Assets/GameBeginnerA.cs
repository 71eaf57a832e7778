/*
 * Runs a 3x3 sliding-tile puzzle whose eight tiles show the letters A to H around a blank cell
 * drawn in its own color. Start shuffles the values 1..8 into numbs[1..8] so that the layout is
 * solvable, puts the blank (0) in cell 9, and links each cell to the scene's Image named by its
 * number and its Text named "T" plus its number. B1..B9 store a chosen cell in tempNumb. An arrow
 * key or a swipe read in Update then calls a Move method, which slides that tile into the adjacent
 * blank and clears tempNumb. Each frame CheckGameOver tests for tiles 1..8 in cells 1..8; when
 * they are, it stops input and shows the completion panel. A start counter kept in PlayerPrefs
 * shows an interstitial once it reaches three.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameBeginnerA : MonoBehaviour
{

Color startColor;
Color moveColor;
/// <summary>
/// Value in each cell, with indices 1..9 read row by row; the Move methods treat 1-3 as the top row
/// and 7-9 as the bottom row. Value 0 marks the blank, and index 0 is never a cell.
/// </summary>
int[] numbs = new int[10];

Image[] blockImage = new Image[10];
Text[] blockText = new Text[10];
/// <summary>
/// Cell 1..9 picked by B1..B9, where 0 means none. Each successful move resets it to 0, so another
/// move needs a new selection.
/// </summary>
public int tempNumb;

/// <summary>
/// Per-row flags used by MoveRight and MoveLeft, cleared at the start of each call.
/// </summary>
bool A1;
bool A2;
bool A3;
bool gameOver;

int moveCounter;
/// <summary>
/// tempInt is the input and tempString the output of GetAlphabets. Callers set tempInt to a tile
/// value first and read tempString after the call.
/// </summary>
string tempString;
int tempInt;
/// <summary>
/// Scene starts since the last interstitial, persisted under the PlayerPrefs key "countStart".
/// </summary>
int countStart;

GameObject ads;
AdBanner admob;
/// <summary>
/// Set once the "Ads" object is found, which ends the per-frame scene search.
/// </summary>
bool findAds;

/// <summary>
/// Start and current positions of the single tracked touch. dragDistance is the minimum travel in
/// pixels on either axis for a swipe to count.
/// </summary>
Vector3 fp;
Vector3 lp;
float dragDistance;

public Text gameOverText;
public Image gameOverImage;
/// <summary>
/// True while one finger is down, set back to false when that touch ends.
/// </summary>
public bool touchOn;

public void Start()
{
gameOverImage.gameObject.SetActive(false);

// Integer arithmetic truncates before the float is stored: a 1080-pixel-high screen gives
// 1080*5/100 = 54.
dragDistance = Screen.height * 5/100;

// GetInt returns 0 for a missing key, so the very first start stores 1.
countStart = PlayerPrefs.GetInt("countStart");
countStart += 1;
PlayerPrefs.SetInt("countStart",countStart);

GetColor();
moveCounter = 0;
gameOver = false;

// Random.Range with int bounds excludes the upper bound, so each draw is 1..8. Redrawing
// duplicates leaves cells 1..8 holding each of 1..8 exactly once.
for(int i=1;i<9;i++)
{
bool duplicate;
do
{
numbs[i] = Random.Range(1,9);
duplicate = false;
if(i > 1)
{
// Compares against cells i-1 down to index 0. numbs[0] stays 0 and can never match a draw of 1..8.
for(int r=i; r>0; r--)
{
if(numbs[i] == numbs[r-1]) 
   {
   duplicate = true;
   break;
   }
    }
     }
     } while(duplicate);
     }

     // Counts tile pairs that are out of order. For a 3-wide grid with the blank in the last cell,
     // an even count is the known condition for the layout to be solvable.
     int inversions = 0;
     for(int i=1;i<9;i++)
     {
      for(int j=i+1;j<9;j++)
      {
       if(numbs[i] > numbs[j])
          inversions++;
      }
     }
     // Swapping two adjacent values changes the inversion count by exactly one, so an odd count
     // such as 7 becomes 6 or 8.
     if(inversions % 2 != 0)
     {
      int swap = numbs[1];
      numbs[1] = numbs[2];
      numbs[2] = swap;
     }

     numbs[9] = 0; // zero is the moving block

     // Every object named 1..9 and T1..T9 must exist with an Image or Text component for these
     // lookups to succeed.
     for(int g=1;g<10;g++)
      {
       var temp = GameObject.Find(g.ToString());
       blockImage[g] = temp.GetComponent<Image>();
       blockImage[g].color = startColor;
       var tempT = GameObject.Find("T" + g);
       blockText[g] = tempT.GetComponent<Text>();
       tempInt = numbs[g];
       // For cell 9 the value is 0, which GetAlphabets ignores, so tempString still holds cell 8's
       // letter until that text is cleared after the loop.
       GetAlphabets();
       blockText[g].text =  tempString;
            }
            
  // Cell 9 starts as the blank. It takes the blank color and loses the leftover letter.
  blockImage[9].color = moveColor;
  blockText[9].text = string.Empty;
  }

  void Update()
  {
  // Retries the lookup every frame, so an "Ads" object that appears later is still found.
  if(!findAds)
    {
    ads = GameObject.Find("Ads"); 
    if(ads != null)
    {
    admob = ads.GetComponent<AdBanner>();
    findAds = true;
    }
    }

    // Resetting the count in memory and in PlayerPrefs stops the interstitial from firing again on
    // the next frame. Without an "Ads" object the count keeps its value until one is found.
    if(countStart >= 3  && findAds)
    {
    countStart = 0;
    PlayerPrefs.SetInt("countStart",countStart);
    admob.ShowInter();
    }
    
    // GetKey is true on every frame a key is held, but each move clears tempNumb, so holding a key
    // moves the selected tile at most once.
    if(!gameOver)
   {
    if(Input.GetKey(KeyCode.UpArrow))
{
MoveUp();
}

if(Input.GetKey(KeyCode.DownArrow))
{
MoveDown();
}

if(Input.GetKey(KeyCode.RightArrow))
{
MoveRight();
}

if(Input.GetKey(KeyCode.LeftArrow))
{
MoveLeft();
}

TouchInput();
CheckGameOver();
 }

    // Read outside the gameOver guard, so Escape still returns to the menu after the puzzle is
    // solved.
    if(Input.GetKey(KeyCode.Escape))
    {
    MainMenu();
    }
 
      }

       /// <summary>
       /// Random.Range(1,8) yields 1..7. The loop redraws until the second pick differs, so tiles
       /// and blank never share a color.
       /// </summary>
       void GetColor()
       {
       int tempInt1 =  Random.Range(1,8);
       int tempInt2;
       do
       {
       tempInt2 =  Random.Range(1,8);
       } while(tempInt2 == tempInt1);

        if(tempInt1 == 1)
        {
        startColor = Color.blue;
        }
        if(tempInt1 == 2)
        {
        startColor= Color.yellow;
        }
        if(tempInt1 == 3)
        {
        startColor= Color.red;
        }
        if(tempInt1 == 4)
        {
        startColor= Color.black;
        }
        if(tempInt1 == 5)
        {
        startColor= Color.green;
        }
        if(tempInt1 == 6)
        {
        startColor= Color.cyan;
        }
        if(tempInt1 == 7)
        {
        startColor= Color.magenta;
         }

        if(tempInt2 == 1)
        {
        moveColor = Color.blue;
        }
        if(tempInt2 == 2)
        {
        moveColor = Color.yellow;
        }
        if(tempInt2 == 3)
        {
        moveColor = Color.red;
        }
        if(tempInt2 == 4)
        {
        moveColor = Color.black;
        }
        if(tempInt2 == 5)
        {
        moveColor = Color.green;
        }
        if(tempInt2 == 6)
        {
        moveColor = Color.cyan;
        }
        if(tempInt2 == 7)
        {
        moveColor = Color.magenta;
         }
        }

        /// <summary>
        /// Each B method only records the cell for the next move; none of them moves a tile.
        /// </summary>
        public void B1()
        {
        tempNumb = 1;
        }
        public void B2()
        {
        tempNumb = 2;
        }
        public void B3()
        {
        tempNumb = 3;
        }
        public void B4()
        {
        tempNumb = 4;
        }
        public void B5()
        {
        tempNumb = 5;
        }
        public void B6()
        {
        tempNumb = 6;
        }
        public void B7()
        {
        tempNumb = 7;
        }
        public void B8()
        {
        tempNumb = 8;
        }
        public void B9()
        {
        tempNumb = 9;
        }

        /// <summary>
        /// Example: selected cell 5 with the blank in cell 2 moves the tile to 2, and cell 5 takes
        /// the blank color with empty text. Cells 1..3 cannot move up.
        /// </summary>
        void MoveUp()
        {
            if(tempNumb > 3 && numbs[tempNumb-3] == 0 && tempNumb != 0)
            {
                numbs[tempNumb-3] = numbs[tempNumb];
                tempInt = numbs[tempNumb-3];
                numbs[tempNumb] = 0;
                blockImage[tempNumb-3].color = startColor;
                blockImage[tempNumb].color = moveColor;
                GetAlphabets();
                blockText[tempNumb-3].text =  tempString;
                blockText[tempNumb].text = string.Empty;
                tempNumb = 0;
                moveCounter++;
             }
             }

             void MoveDown()
            {
            // A cleared selection of 0 passes the < 7 test, so the tempNumb != 0 test is what
            // stops index 0 from being moved into cell 3.
            if(tempNumb < 7 && numbs[tempNumb+3] == 0 && tempNumb != 0)
            {
                numbs[tempNumb+3] = numbs[tempNumb];
                tempInt = numbs[tempNumb+3];
                numbs[tempNumb] = 0;
                blockImage[tempNumb+3].color = startColor;
                blockImage[tempNumb].color = moveColor;
                GetAlphabets();
                blockText[tempNumb+3].text =  tempString;
                blockText[tempNumb].text = string.Empty;
                tempNumb = 0;
                moveCounter++;
             }
             }          

             /// <summary>
             /// Allowed only from cells 1-2, 4-5 or 7-8, so the right column never moves right, and
             /// the cell at tempNumb+1 must be blank. Example: cell 5 with the blank in 6 sets A2.
             /// </summary>
             void MoveRight()
        {
        A1 = false;
        A2 = false;
        A3 = false;
        if(tempNumb >= 1 && tempNumb < 3 && numbs[tempNumb+1] == 0 && tempNumb != 0)
        {
         A1 = true;
        }
       
         if(tempNumb >= 4 && tempNumb < 6 && numbs[tempNumb+1] == 0 && tempNumb != 0)
        {
         A2 = true;
        }
        
         if(tempNumb >= 7 && tempNumb < 9 && numbs[tempNumb+1] == 0 && tempNumb != 0)
        {
         A3 = true;
        }
              
         if(A1 || A2 || A3)
         {
            numbs[tempNumb + 1] = numbs[tempNumb];
            numbs[tempNumb] = 0;
            blockImage[tempNumb+1].color = startColor;
            blockImage[tempNumb].color = moveColor;
            tempInt = numbs[tempNumb+1];
            GetAlphabets();
            blockText[tempNumb+1].text =  tempString;
            blockText[tempNumb].text = string.Empty;
            tempNumb = 0;
            moveCounter++;
            }         
            }

             /// <summary>
             /// Allowed only from cells 2-3, 5-6 or 8-9 into a blank at tempNumb-1, so the left
             /// column never moves left.
             /// </summary>
             void MoveLeft()
        {
        A1 = false;
        A2 = false;
        A3 = false;
        if(tempNumb <= 3 && tempNumb > 1 && numbs[tempNumb-1] == 0 && tempNumb != 0)
        {
         A1 = true;
        }
       
         if(tempNumb <= 6 && tempNumb > 4 && numbs[tempNumb-1] == 0 && tempNumb != 0)
        {
         A2 = true;
        }
        
        if(tempNumb <= 9 && tempNumb > 7 && numbs[tempNumb-1] == 0 && tempNumb != 0)
        {
         A3 = true;
        }

         if(A1|| A2 || A3)
         {
            numbs[tempNumb-1] = numbs[tempNumb];
            numbs[tempNumb] = 0;
            blockImage[tempNumb-1].color = startColor;
            blockImage[tempNumb].color = moveColor;
            tempInt = numbs[tempNumb-1];
            GetAlphabets();
            blockText[tempNumb-1].text =  tempString;
            blockText[tempNumb].text = string.Empty;
            tempNumb = 0;
            moveCounter++;
            }         
            }

            /// <summary>
            /// Maps values 1..8 to the letters A..H. Any other value, including the blank's 0,
            /// leaves tempString unchanged.
            /// </summary>
            void GetAlphabets()
            {
            if(tempInt == 1)
            {
            tempString = "A";
            }
            if(tempInt == 2)
            {
            tempString = "B";
            }
            if(tempInt == 3)
            {
            tempString = "C";
            }
            if(tempInt == 4)
            {
            tempString = "D";
            }
            if(tempInt == 5)
            {
            tempString = "E";
            }
            if(tempInt == 6)
            {
            tempString = "F";
            }
            if(tempInt == 7)
            {
            tempString = "G";
            }
            if(tempInt == 8)
            {
            tempString = "H";
            }
            }

/// <summary>
/// Reads only when exactly one touch is present. Began sets both points, Moved updates the end
/// point, and Ended turns the touch into at most one move.
/// </summary>
void TouchInput()
{
 if(Input.touchCount == 1)
 {
    touchOn = true;
    Touch touch = Input.GetTouch(0);
    if(touch.phase == TouchPhase.Began)
    {  
      fp = touch.position;
      lp = touch.position;
    }
    else if(touch.phase == TouchPhase.Moved)
    {
      lp = touch.position;
    }
    else if(touch.phase == TouchPhase.Ended)
    {
      lp = touch.position;
      // Either axis past dragDistance makes a swipe; the larger axis picks the direction, and a
      // tie goes vertical. Example with dragDistance 54: from (100,200) to (180,210), dx is 80 and
      // dy is 10, so MoveRight runs.
      if( Mathf.Abs(lp.x -fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
       {
         if(Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
         {
          if(lp.x > fp.x)
          {
            MoveRight();
            touchOn =  false;
          }
          else
          { 
            MoveLeft();
            touchOn = false;
          }
         }
         else
         {
          // Touch y grows upward from the bottom of the screen, so a larger end y is an upward
          // swipe.
          if(lp.y > fp.y)
          {
           MoveUp();
           touchOn =  false;
          }
          else
          {
            MoveDown();
            touchOn =  false;
          }
         }  
       }
       else
       {
         touchOn = false;
       } 
    }
 }

}

/// <summary>
/// Counts down from 8 for each cell i in 1..8 holding value i. Reaching 0 means every tile is in
/// place, which leaves the blank in cell 9.
/// </summary>
void CheckGameOver()
{
 int tempInt1 = 8;
for(int i=1; i<9; i++)
{
 if(i == numbs[i])
 {
 tempInt1--;
 }  
}
if(tempInt1 == 0)
{
gameOver = true;
gameOverImage.gameObject.SetActive(true);
gameOverText.text = "Congratulations.\n\nYou have completed the puzzle.\n\nPress Restart to start a new game.";
Debug.Log("GameOver");
}
}

/// <summary>
/// Only hides the panel. gameOver stays true, so moves remain disabled.
/// </summary>
public void CloseGameOver()
{
  gameOverImage.gameObject.SetActive(false);
}

/// <summary>
/// The scene named "mainmenu" must be included in the build for this load to succeed.
/// </summary>
public void MainMenu()
{
  SceneManager.LoadScene("mainmenu");
}



}
