/*
 * Drives each puzzle game through a PuzzleScene to check the deal, the moves made by arrow keys
 * and swipes, the end of a solved game, the main menu requests and how often interstitials show.
 * Each move here is a Click on a place "B" + n followed by a held key or a swipe, and Board
 * snapshots the texts, so an unchanged board shows that a move was refused. Places are numbered 1
 * to side * side row by row, so the place to the right of n is n + 1 and the place below it is n +
 * side.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    [Theory]
    [MemberData(nameof(Games))]
    public void StartDealsTheBoardAndAClickedBlockMovesIntoTheEmptyPlace(string game)
    {
        PuzzleScene scene = Start(game);
        int last = scene.side * scene.side;

        // Index 0 is skipped. Places 1 to last - 1 hold the dealt blocks.
        List<string> dealt = scene.texts.Skip(1).Take(last - 1).Select(text => text.text).ToList();
        // Sorted by the number each text stands for, the dealt texts must be exactly 1 to last -
        // 1, each once. For a side of 4, that is 1 to 15.
        Assert.Equal(Enumerable.Range(1, last - 1), dealt.Select(Number).OrderBy(number => number));
        // Games whose names end in A show letters (Number reads A as 1), and the others show
        // digits.
        Assert.All(dealt, text => Assert.Equal(game.EndsWith("A"), char.IsLetter(text[0])));
        Assert.Equal(string.Empty, scene.texts[last].text);
        Color blockColour = scene.blocks[1].color;
        Assert.All(scene.blocks.Skip(1).Take(last - 1), block => Assert.Equal(blockColour, block.color));
        Color emptyColour = scene.blocks[last].color;
        Assert.NotEqual(blockColour, emptyColour);

        // Place last - 1 is left of the empty corner on the same row, so the right arrow slides
        // its block in, and the two colours swap places with it.
        string moved = scene.texts[last - 1].text;
        scene.Click("B" + (last - 1));
        scene.Hold(KeyCode.RightArrow);
        Assert.Equal(moved, scene.texts[last].text);
        Assert.Equal(string.Empty, scene.texts[last - 1].text);
        Assert.Equal(blockColour, scene.blocks[last].color);
        Assert.Equal(emptyColour, scene.blocks[last - 1].color);
        Assert.False(scene.gameOverImage.gameObject.activeSelf);

        // Without a new click, the left arrow moves nothing. Once the block's new place, last, is
        // clicked, it slides back.
        scene.Hold(KeyCode.LeftArrow);
        Assert.Equal(moved, scene.texts[last].text);
        scene.Click("B" + last);
        scene.Hold(KeyCode.LeftArrow);
        Assert.Equal(moved, scene.texts[last - 1].text);
    }

    [Theory]
    [MemberData(nameof(Games))]
    public void BlocksMoveOnlyIntoTheEmptyPlaceBesideThemOnTheSameRow(string game)
    {
        PuzzleScene scene = Start(game);
        int side = scene.side;
        int last = side * side;
        string board = Board(scene);

        // The empty place is still in the bottom-right corner, so no key moves the top-left block,
        // and keys pointing off the board move nothing: a top-row block going up or a bottom-row
        // block going down never wraps to the far side.
        scene.Click("B1");
        scene.Hold(KeyCode.UpArrow);
        scene.Hold(KeyCode.DownArrow);
        scene.Hold(KeyCode.LeftArrow);
        scene.Hold(KeyCode.RightArrow);
        for (int i = 1; i <= side; i++)
        {
            scene.Click("B" + i);
            scene.Hold(KeyCode.UpArrow);
            scene.Click("B" + (last + 1 - i));
            scene.Hold(KeyCode.DownArrow);
        }
        Assert.Equal(board, Board(scene));

        // The empty place to the left end of the bottom row: the right end of the row above stays.
        for (int i = last - 1; i > last - side; i--)
        {
            // Sliding blocks last - 1 down to last - side + 1 to the right walks the empty place
            // to the left end of the bottom row. With a side of 4, it goes 16, 15, 14, 13.
            scene.Click("B" + i);
            scene.Hold(KeyCode.RightArrow);
        }
        Assert.Equal(string.Empty, scene.texts[last - side + 1].text);
        board = Board(scene);
        // Place last - side comes just before the empty place in numbering but ends the row above,
        // so the right arrow must not carry it across. With a side of 4, block 12 stays out of
        // place 13.
        scene.Click("B" + (last - side));
        scene.Hold(KeyCode.RightArrow);
        Assert.Equal(board, Board(scene));

        // The empty place to the right end of the row above: the left end of the bottom row stays.
        scene.Click("B" + (last - 2 * side + 1));
        // The left end of the row above drops into the empty place below it, and blocks then slide
        // left to walk the empty place to that row's right end. With a side of 4, block 9 drops
        // into 13, then blocks 10, 11 and 12 slide left, leaving 12 empty.
        scene.Hold(KeyCode.DownArrow);
        for (int i = last - 2 * side + 2; i <= last - side; i++)
        {
            scene.Click("B" + i);
            scene.Hold(KeyCode.LeftArrow);
        }
        Assert.Equal(string.Empty, scene.texts[last - side].text);
        board = Board(scene);
        // Place last - side + 1 follows the empty place in numbering but starts the next row, so
        // the left arrow must not move it. With a side of 4, block 13 stays out of place 12.
        scene.Click("B" + (last - side + 1));
        scene.Hold(KeyCode.LeftArrow);
        Assert.Equal(board, Board(scene));
    }

    [Theory]
    [MemberData(nameof(Games))]
    public void ASwipesDirectionPicksTheMove(string game)
    {
        PuzzleScene scene = Start(game);
        int last = scene.side * scene.side;
        // This is the place right above the empty corner: only a swipe down moves its block.
        int above = last - scene.side;
        string board = Board(scene);

        scene.Click("B" + above);
        scene.Swipe("left");
        scene.Swipe("up");
        scene.Swipe("right");
        Assert.Equal(board, Board(scene));
        scene.Swipe("down");
        Assert.Equal(string.Empty, scene.texts[above].text);
        // The moved block now sits in place last, and swiping it up brings back the dealt board.
        scene.Click("B" + last);
        scene.Swipe("up");
        Assert.Equal(board, Board(scene));

        scene.Click("B" + (last - 1));
        // A drag of Screen.height * 4 / 100 (43 pixels on a 1080-pixel-high screen, after integer
        // division) leaves the board as dealt, while the named swipe right that follows moves the
        // block.
        scene.Drag(Screen.height * 4 / 100, 0);
        Assert.Equal(board, Board(scene));
        scene.Swipe("right");
        Assert.Equal(string.Empty, scene.texts[last - 1].text);
        scene.Click("B" + last);
        scene.Swipe("left");
        Assert.Equal(board, Board(scene));
    }

    [Theory]
    [InlineData("GameBeginnerN")]
    [InlineData("GameBeginnerA")]
    public void TheSolvedBoardEndsTheGame(string game)
    {
        PuzzleScene scene = Start(game);
        // Turns the board into nine digits, place 1 first, with 0 for the empty place. Number maps
        // the letters of the A game to 1 to 8 as well, so both Beginner games give the same key.
        // Solve and the key choice below assume a side of 3.
        string state = string.Concat(scene.texts.Skip(1).Select(text => text.text == string.Empty ? 0 : Number(text.text)));
        List<string> path = Solve(state);
        // Each step is one slide. empty is where the empty place was, and block is where the next
        // board has it, which is where the sliding block stood. Example: empty 5 and block 2
        // (counting from 0) means the block sat right above, so place B3 gets the down arrow.
        for (int step = 1; step < path.Count; step++)
        {
            int empty = path[step - 1].IndexOf('0');
            int block = path[step].IndexOf('0');
            scene.Click("B" + (block + 1));
            scene.Hold(empty == block - 3 ? KeyCode.UpArrow : empty == block + 3 ? KeyCode.DownArrow : empty == block - 1 ? KeyCode.LeftArrow : KeyCode.RightArrow);
        }
        Engine.Frame();

        Assert.Equal(string.Empty, scene.texts[9].text);
        Assert.True(scene.gameOverImage.gameObject.activeSelf);
        Assert.StartsWith("Congratulations.", scene.gameOverText.text);
        string board = Board(scene);
        // Place 8 is left of the empty place 9, so before the end the right arrow would move it.
        // Once the game is over, it must not.
        scene.Click("B8");
        scene.Hold(KeyCode.RightArrow);
        Assert.Equal(board, Board(scene));
        scene.Click("CloseGameOver");
        Assert.False(scene.gameOverImage.gameObject.activeSelf);
    }

    // The boards from this one to the solved one, a slide each, found breadth first.
    private static List<string> Solve(string start)
    {
        // Maps each board reached to the board it was reached from, and the start to null. It also
        // serves as the set of boards already seen.
        Dictionary<string, string> previous = new Dictionary<string, string> { { start, null } };
        Queue<string> queue = new Queue<string>();
        queue.Enqueue(start);
        // The search runs until the solved board has been reached. If a start cannot reach it, the
        // queue empties and Dequeue throws InvalidOperationException.
        while (!previous.ContainsKey("123456780"))
        {
            string state = queue.Dequeue();
            int empty = state.IndexOf('0');
            // These are the places next to the empty one. Above and below are dropped by the range
            // check. Left and right become -1 in the first and last columns, so a slide never
            // wraps. Example: empty at 3 gives 0, 6 and 4, but not 2.
            foreach (int next in new[] { empty - 3, empty + 3, empty % 3 > 0 ? empty - 1 : -1, empty % 3 < 2 ? empty + 1 : -1 })
            {
                if (next >= 0 && next < 9)
                {
                    char[] slid = state.ToCharArray();
                    slid[empty] = state[next];
                    slid[next] = '0';
                    string key = new string(slid);
                    if (!previous.ContainsKey(key))
                    {
                        // Breadth-first order records each board with the first way found to reach
                        // it, which is a shortest one.
                        previous[key] = state;
                        queue.Enqueue(key);
                    }
                }
            }
        }
        List<string> path = new List<string>();
        // Walks back from the solved board through previous, inserting each board at the front, so
        // path[0] is the start. A start that is already solved gives a path of one board and no
        // moves.
        for (string state = "123456780"; state != null; state = previous[state])
        {
            path.Insert(0, state);
        }
        return path;
    }

    [Theory]
    [MemberData(nameof(Games))]
    public void EscapeAndTheMainMenuButtonAskForTheMainMenu(string game)
    {
        PuzzleScene scene = Start(game);

        scene.Hold(KeyCode.Escape);
        // SceneManager.asked lists the scene names requested; SceneTest clears it before each
        // test.
        Assert.Equal(new[] { "mainmenu" }, UnityEngine.SceneManagement.SceneManager.asked);
        scene.Click("MainMenu");
        Assert.Equal(new[] { "mainmenu", "mainmenu" }, UnityEngine.SceneManagement.SceneManager.asked);
    }

    [Theory]
    [MemberData(nameof(Games))]
    public void EveryThirdStartShowsAnInterstitial(string game)
    {
        PuzzleScene scene = null;
        // Each group of clicks is counted on its own. Of the six Start clicks, the second and
        // fifth, three apart, show one interstitial each, and the rest show none.
        Assert.Equal(0, Interstitials(() => { scene = Start(game); scene.Click("Start"); }));
        Assert.Equal(1, Interstitials(() => { scene.Click("Start"); Engine.Frame(); }));
        Assert.Equal(0, Interstitials(() => { scene.Click("Start"); scene.Click("Start"); }));
        Assert.Equal(1, Interstitials(() => scene.Click("Start")));
    }

    private static int Interstitials(System.Action action)
    {
        return Output(action).Split('\n').Count(line => line.StartsWith("AdMob: interstitial"));
    }
}
