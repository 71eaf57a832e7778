/*
 * Runs a 5×5 sliding-tile puzzle with numbered tiles 1 to 24 and a single blank cell that starts
 * bottom-right. Start shuffles a solvable layout into numbs, binds each cell to scene objects
 * named "1"–"25" and "T1"–"T25", and colours tiles and blank differently. The B1–B25 methods
 * select a cell into tempNumb. Update turns an arrow key or a swipe into a Move call that slides
 * the selected tile into an adjacent blank, then checks whether every tile sits in its own cell. A
 * launch count shared through the PlayerPrefs key "countStart" shows an interstitial at three, and
 * Escape loads the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMediumN : MonoBehaviour
{
    /// <summary>
    /// Tiles use startColor and the blank uses moveColor; GetColor keeps the two different.
    /// </summary>
    private Color startColor;
    private Color moveColor;
    /// <summary>
    /// Selected cell, 1–25 row-major, or 0 for none. Each successful move resets it to 0, so the
    /// player must select again before the next slide.
    /// </summary>
    public int tempNumb;
    /// <summary>
    /// Per-row flags used by MoveRight and MoveLeft, cleared at the start of every call.
    /// </summary>
    private bool A1;
    private bool A2;
    private bool A3;
    private bool A4;
    private bool A5;
    private bool gameOver;
    private int moveCounter;
    /// <summary>
    /// Persisted launch count; Update zeroes it and shows an interstitial once it reaches 3 with an
    /// AdBanner found.
    /// </summary>
    private int countStart;
    private GameObject ads;
    private AdBanner admob;
    private bool findAds;
    private Vector3 fp;
    private Vector3 lp;
    /// <summary>
    /// Minimum swipe length in pixels, set in Start from the screen height.
    /// </summary>
    private float dragDistance;
    public Text gameOverText;
    public Image gameOverImage;
    public bool touchOn;

    /// <summary>
    /// Index 0 is unused and stays 0; cells 1–25 hold tile numbers 1–24, or 0 for the blank. Cell n
    /// is at row (n-1)/5 and column (n-1)%5.
    /// </summary>
    private int[] numbs = new int[26];
    private Image[] blockImage = new Image[26];
    private Text[] blockText = new Text[26];

    public void Start()
    {
        gameOverImage.gameObject.SetActive(false);
        // Integer division: a screen 1080 pixels high gives 1080*5/100 = 54 pixels.
        dragDistance = Screen.height * 5 / 100;
        countStart = PlayerPrefs.GetInt("countStart");
        countStart++;
        PlayerPrefs.SetInt("countStart", countStart);
        GetColor();
        moveCounter = 0;
        gameOver = false;

        // Rejection sampling builds a permutation of 1–24: each draw from Random.Range(1, 25) is
        // redrawn while it matches an earlier cell, and numbs[0] = 0 can never match.
        for(int a = 1; a < 25; a++)
        {
            bool duplicate;
            do
            {
                numbs[a] = Random.Range(1, 25);
                duplicate = false;
                if(a > 1)
                {
                    for(int b = a; b > 0; b--)
                    {
                        if(numbs[a] == numbs[b-1])
                        {
                            duplicate = true;
                            break;
                        }
                    }
                }
            } while(duplicate);
        }

        // A 5-wide board with the blank in the last cell is solvable only with an even inversion
        // count. Swapping cells 1 and 2 changes the count by one and fixes odd parity. For
        // example, the order 2,1,3,…,24 has one inversion and becomes solved after the swap.
        int inversions = 0;
        for(int a = 1; a < 25; a++)
        {
            for(int b = a + 1; b < 25; b++)
            {
                if(numbs[a] > numbs[b])
                {
                    inversions++;
                }
            }
        }
        if(inversions % 2 != 0)
        {
            int swap = numbs[1];
            numbs[1] = numbs[2];
            numbs[2] = swap;
        }

        // The parity check above relies on the blank sitting in cell 25.
        numbs[25] = 0;

        for(int c = 1; c < numbs.Length; c++)
        {
            GameObject block = GameObject.Find(c.ToString());
            blockImage[c] = block.GetComponent<Image>();
            blockImage[c].color = startColor;

            GameObject TextObject = GameObject.Find("T" + c);
            blockText[c] = TextObject.GetComponent<Text>();
            // Labels are the plain numbers. For cell 25 this writes "0", which the lines after the
            // loop replace with empty text and the blank colour.
            blockText[c].text = numbs[c].ToString();
        }

        blockImage[25].color = moveColor;
        blockText[25].text = string.Empty;

    }

    private void Update()
    {

        // Looks up "Ads" each frame until it exists, then stops searching.
        if(!findAds)
        {
            ads = GameObject.Find("Ads");
            if(ads != null)
            {
                admob = ads.GetComponent<AdBanner>();
                findAds = true;
            }
        }
        
        // The count is zeroed before ShowInter, so the interstitial shows once per threshold.
        if(countStart >= 3 && findAds)
        {
            countStart = 0;
            PlayerPrefs.SetInt("countStart", countStart);
            admob.ShowInter();
        }

        if (!gameOver)
        {
            // Held keys fire every frame, but a move clears tempNumb, so each selection moves at
            // most one tile. CheckGameOver runs after the key and touch moves of the same frame.
            if (Input.GetKey(KeyCode.UpArrow))
            {
                MoveUp();
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                MoveDown();
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                MoveRight();
            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                MoveLeft();
            }

            TouchInput();

            CheckGameOver();
        }

        // Escape works whether or not the puzzle is solved.
        if (Input.GetKey(KeyCode.Escape))
        {
           MainMenu();
        }

    }

    /// <summary>
    /// Picks distinct indices 1–7 for tile and blank colours, redrawing the blank's index until it
    /// differs.
    /// </summary>
    private void GetColor()
    {
        int MainRand = Random.Range(1, 8);

        int MoveRand;
        do
        {
            MoveRand = Random.Range(1, 8);
        } while(MoveRand == MainRand);

        if(MainRand == 1)
        {
            startColor = Color.blue;
        }
        if(MainRand == 2)
        {
            startColor = Color.yellow;
        }
        if (MainRand == 3)
        {
            startColor = Color.red;
        }
        if (MainRand == 4)
        {
            startColor = Color.black;
        }
        if (MainRand == 5)
        {
            startColor = Color.green;
        }
        if (MainRand == 6)
        {
            startColor = Color.cyan;
        }
        if (MainRand == 7)
        {
            startColor = Color.magenta;
        }


        if(MoveRand == 1)
        {
            moveColor = Color.blue;
        }
        if(MoveRand == 2)
        {
            moveColor = Color.yellow;
        }
        if (MoveRand == 3)
        {
            moveColor = Color.red;
        }
        if (MoveRand == 4)
        {
            moveColor = Color.black;
        }
        if (MoveRand == 5)
        {
            moveColor = Color.green;
        }
        if (MoveRand == 6)
        {
            moveColor = Color.cyan;
        }
        if (MoveRand == 7)
        {
            moveColor = Color.magenta;
        }

    }

    /// <summary>
    /// Each Bn stores cell n as the pending selection; nothing moves until a key or swipe arrives.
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
    public void B10()
    {
        tempNumb = 10;
    }
    public void B11()
    {
        tempNumb = 11;
    }
    public void B12()
    {
        tempNumb = 12;
    }
    public void B13()
    {
        tempNumb = 13;
    }
    public void B14()
    {
        tempNumb = 14;
    }
    public void B15()
    {
        tempNumb = 15;
    }
    public void B16()
    {
        tempNumb = 16;
    }
    public void B17()
    {
        tempNumb = 17;
    }
    public void B18()
    {
        tempNumb = 18;
    }
    public void B19()
    {
        tempNumb = 19;
    }
    public void B20()
    {
        tempNumb = 20;
    }
    public void B21()
    {
        tempNumb = 21;
    }
    public void B22()
    {
        tempNumb = 22;
    }
    public void B23()
    {
        tempNumb = 23;
    }
    public void B24()
    {
        tempNumb = 24;
    }
    public void B25()
    {
        tempNumb = 25;
    }

    /// <summary>
    /// The move needs the cell five positions lower to be the blank. tempNumb &gt; 5 is tested
    /// first, so the top row is excluded and the index can't go below 1. For example, cell 9 with
    /// numbs[4] == 0 sends the tile to cell 4.
    /// </summary>
    private void MoveUp()
    {
        if(tempNumb > 5 && numbs[tempNumb - 5] == 0 && tempNumb != 0)
        {
            numbs[tempNumb - 5] = numbs[tempNumb];
            numbs[tempNumb] = 0;
            blockImage[tempNumb - 5].color = startColor;
            blockImage[tempNumb].color = moveColor;
            // The label is rebuilt from the moved value, so the cell text stays in step with
            // numbs.
            blockText[tempNumb - 5].text = numbs[tempNumb - 5].ToString();
            blockText[tempNumb].text = string.Empty;
            tempNumb = 0;
            moveCounter++;
        }
    }

    private void MoveDown()
    {
        // tempNumb < 21 keeps the bottom row from moving down, so tempNumb + 5 is at most 25.
        if(tempNumb < 21 && numbs[tempNumb + 5] == 0 && tempNumb != 0) 
        {
            numbs[tempNumb + 5] = numbs[tempNumb];
            numbs[tempNumb] = 0;
            blockImage[tempNumb + 5].color = startColor;
            blockImage[tempNumb].color = moveColor;
            blockText[tempNumb + 5].text = numbs[tempNumb + 5].ToString();
            blockText[tempNumb].text = string.Empty;
            tempNumb = 0;
            moveCounter++;
        }
    }

    /// <summary>
    /// The ranges cover columns 1–4 of each row, so the right-hand edge never wraps. For example,
    /// cell 10 can't move into cell 11.
    /// </summary>
    private void MoveRight()
    {
        A1 = false;
        A2 = false;
        A3 = false;
        A4 = false;
        A5 = false;

        if(tempNumb >= 1 && tempNumb < 5 && numbs[tempNumb + 1] == 0 && tempNumb != 0)
        {
            A1 = true;
        }
        if (tempNumb >= 6 && tempNumb < 10 && numbs[tempNumb + 1] == 0 && tempNumb != 0)
        {
            A2 = true;
        }
        if (tempNumb >= 11 && tempNumb < 15 && numbs[tempNumb + 1] == 0 && tempNumb != 0)
        {
            A3 = true;
        }
        if (tempNumb >= 16 && tempNumb < 20 && numbs[tempNumb + 1] == 0 && tempNumb != 0)
        {
            A4 = true;
        }
        if (tempNumb >= 21 && tempNumb < 25 && numbs[tempNumb + 1] == 0 && tempNumb != 0)
        {
            A5 = true;
        }

        if (A1 == true || A2 == true || A3 == true || A4 == true || A5 == true)
        {
            numbs[tempNumb + 1] = numbs[tempNumb];
            numbs[tempNumb] = 0;
            blockImage[tempNumb + 1].color = startColor;
            blockImage[tempNumb].color = moveColor;
            blockText[tempNumb + 1].text = numbs[tempNumb + 1].ToString();
            blockText[tempNumb].text = string.Empty;
            tempNumb = 0;
            moveCounter++;
        }

    }

    /// <summary>
    /// The ranges cover columns 2–5 of each row, so cell 11 can't slide left into cell 10 at the
    /// end of the row above.
    /// </summary>
    private void MoveLeft()
    {
        A1 = false;
        A2 = false;
        A3 = false;
        A4 = false;
        A5 = false;

        if (tempNumb <= 5 && tempNumb > 1 && numbs[tempNumb - 1] == 0 && tempNumb != 0)
        {
            A1 = true;
        }
        if (tempNumb <= 10 && tempNumb > 6 && numbs[tempNumb - 1] == 0 && tempNumb != 0)
        {
            A2 = true;
        }
        if (tempNumb <= 15 && tempNumb > 11 && numbs[tempNumb - 1] == 0 && tempNumb != 0)
        {
            A3 = true;
        }
        if (tempNumb <= 20 && tempNumb > 16 && numbs[tempNumb - 1] == 0 && tempNumb != 0)
        {
            A4 = true;
        }
        if (tempNumb <= 25 && tempNumb > 21 && numbs[tempNumb - 1] == 0 && tempNumb != 0)
        {
            A5 = true;
        }

        if (A1 == true || A2 == true || A3 == true || A4 == true || A5 == true)
        {
            numbs[tempNumb - 1] = numbs[tempNumb];
            numbs[tempNumb] = 0;
            blockImage[tempNumb - 1].color = startColor;
            blockImage[tempNumb].color = moveColor;
            blockText[tempNumb - 1].text = numbs[tempNumb - 1].ToString();
            blockText[tempNumb].text = string.Empty;
            tempNumb = 0;
            moveCounter++;
        }

    }

    /// <summary>
    /// Only single-touch gestures are handled. Ended compares the start and end points, and a swipe
    /// must exceed dragDistance on either axis. The larger of dx and dy chooses horizontal or
    /// vertical, and upward touch y means MoveUp. For example, from (200,400) to (210,200) gives dy
    /// -200, which is larger than dx, so MoveDown runs.
    /// </summary>
    private void TouchInput()
    {

        if (Input.touchCount == 1)
        {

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
                if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                {
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                    {

                        if ((lp.x > fp.x))
                        {
                            MoveRight();
                            touchOn = false;
                        }
                        else
                        {
                            MoveLeft();
                            touchOn = false;
                        }
                    }
                    else
                    {
                        if (lp.y > fp.y)
                        {
                            MoveUp();
                            touchOn = false;
                        }
                        else
                        {
                            MoveDown();
                            touchOn = false;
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
    /// The counter reaches 0 only when every cell i from 1 to 24 holds i, which also leaves the
    /// blank in cell 25. Once gameOver is set, Update skips moves and this check.
    /// </summary>
    private void CheckGameOver()
    {
        int counter = 24;

        for(int i = 1; i < 25; i++)
        {
            if(i == numbs[i])
            {
                counter--;
            }
        }

        if(counter == 0)
        {
            gameOver = true;
            gameOverImage.gameObject.SetActive(true);
            gameOverText.text = "Congratulations.\n\nYou have completed the puzzle.\n\nPress Restart to start a new game.";
            Debug.Log("GameOver");
        }
    }

    /// <summary>
    /// Hiding the panel doesn't clear gameOver, so moves stay disabled.
    /// </summary>
    public void CloseGameOver()
    {
        gameOverImage.gameObject.SetActive(false);
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("mainmenu");
    }

}
