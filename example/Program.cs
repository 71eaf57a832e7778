// The example host: it plays Unity's part for the first scene (Login) and one puzzle scene.
// It builds each scene's objects, clicks the buttons, feeds keys and touches, runs the frames and prints;
// the game's own classes decide the rest.
using System;
using System.Collections.Generic;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Parses the command line, starts the Login scene with one frame and prints what Login set, then,
/// if a game was named, builds that puzzle scene and drives it from standard input one line at a
/// time. PuzzleScene.Step turns each line into one of three inputs: a button method called by
/// reflection, a key held for one frame, or a touch drag over two frames. Each input is followed by
/// Engine.Frame, so the game's scripts react. After every step the board, its colours and any
/// game-over text are printed, with the scene requests made since the previous step. The run
/// returns 0 at end of input or once a step asks for "mainmenu", and 1 on an argument it cannot
/// use.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string game = null;
        string email = null;
        string country = null;
        // A flag takes the next argument as its value. A flag left without a value, a second game
        // name or any other word prints the usage and returns 1. The loop ends before the PlayFab
        // player is looked up, so --device applies wherever it stands.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--device" && i + 1 < args.Length)
            {
                SystemInfo.deviceUniqueIdentifier = args[++i];
            }
            else if (args[i] == "--email" && i + 1 < args.Length)
            {
                email = args[++i];
            }
            else if (args[i] == "--country" && i + 1 < args.Length)
            {
                country = args[++i];
            }
            else if (game == null && PuzzleScene.Sides.ContainsKey(args[i]))
            {
                game = args[i];
            }
            else
            {
                Console.WriteLine("usage: GAME [--device ID] [--email ADDRESS] [--country CODE]");
                Console.WriteLine("GAME: " + string.Join(", ", PuzzleScene.Sides.Keys));
                return 1;
            }
        }
        if (email != null || country != null)
        {
            PlayFabPlayer player = PlayFabClientAPI.Player(SystemInfo.deviceUniqueIdentifier);
            player.Email = email;
            player.CountryCode = country;
        }

        Login login = StartLogin();
        PrintScenes(0);
        Console.WriteLine("Login: ID " + login.ID + ", _email " + login._email + ", consent " + login.consent
            + ", noAds " + login.noAds + ", credits " + login.credits);
        if (game == null)
        {
            return 0;
        }

        // The Login scene's requests are already printed, so from here only requests made after
        // this count are shown and searched.
        int asked = SceneManager.asked.Count;
        PuzzleScene scene = new PuzzleScene(game);
        Engine.Frame();
        scene.Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            scene.Step(line.Trim());
            scene.Print();
            PrintScenes(asked);
            // Only the requests made during this step are searched. The start point moves on only
            // after they are printed.
            if (SceneManager.asked.IndexOf("mainmenu", asked) >= 0)
            {
                return 0;
            }
            asked = SceneManager.asked.Count;
        }
        return 0;
    }

    // The first scene: an object with Login, and its first frame.
    public static Login StartLogin()
    {
        Login login = new GameObject("Login").AddComponent<Login>();
        Engine.Frame();
        return login;
    }

    private static void PrintScenes(int from)
    {
        for (int i = from; i < SceneManager.asked.Count; i++)
        {
            Console.WriteLine("scene asked: " + SceneManager.asked[i]);
        }
    }
}

// A puzzle scene as the main menu opens it: the blocks "1".."N" and their texts "T1".."TN",
// the game-over panel, the object "Ads" and the game, with the game-over panel set in as Unity's inspector does.
public class PuzzleScene
{
    public static readonly Dictionary<string, int> Sides = new Dictionary<string, int>
    {
        { "GameBeginnerN", 3 }, { "GameBeginnerA", 3 }, { "GameEasyN", 4 }, { "GameEasyA", 4 },
        { "GameMediumN", 5 }, { "GameMediumA", 5 }, { "GameHardN", 6 }, { "GameHardA", 6 }
    };

    private static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode>
    {
        { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }
    };

    public int side;
    public MonoBehaviour game;
    public Image[] blocks;
    public Text[] texts;
    public Image gameOverImage;
    public Text gameOverText;

    public PuzzleScene(string gameName)
    {
        side = Sides[gameName];
        // One extra slot puts block number n at index n, and index 0 stays null. For side 4 that
        // is 17 slots, with 1 to 16 used.
        blocks = new Image[side * side + 1];
        texts = new Text[side * side + 1];
        for (int i = 1; i <= side * side; i++)
        {
            blocks[i] = new GameObject(i.ToString()).AddComponent<Image>();
            texts[i] = new GameObject("T" + i).AddComponent<Text>();
        }
        gameOverImage = new GameObject("GameOver").AddComponent<Image>();
        gameOverText = new GameObject("GameOverText").AddComponent<Text>();
        new GameObject("Ads").AddComponent<AdBanner>();
        // The game class is looked up by name, with no namespace, in the assembly that holds
        // AdBanner. The Ads object is created first, so it already exists when AddComponent runs
        // the game's Awake.
        game = (MonoBehaviour)new GameObject(gameName).AddComponent(typeof(AdBanner).Assembly.GetType(gameName));
        // These fields are set after AddComponent, so Awake runs before they are filled. Start
        // only runs in the first frame, so it sees them.
        game.GetType().GetField("gameOverImage").SetValue(game, gameOverImage);
        game.GetType().GetField("gameOverText").SetValue(game, gameOverText);
    }

    // One typed step, then its frames.
    public void Step(string step)
    {
        string[] words = step.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int block;
        // The whole trimmed line must be a number from 1 to side*side. It becomes a call to the
        // game's public method B<n>, so "7" calls B7. A line of 0 or of a larger number falls
        // through to the unknown-step message.
        if (int.TryParse(step, out block) && block >= 1 && block <= side * side)
        {
            Click("B" + block);
        }
        else if (Keys.ContainsKey(step))
        {
            Hold(Keys[step]);
        }
        else if (words.Length == 2 && words[0] == "swipe" && Keys.ContainsKey(words[1]))
        {
            Swipe(words[1]);
        }
        else if (step == "restart" || step == "close" || step == "menu")
        {
            Click(step == "restart" ? "Start" : step == "close" ? "CloseGameOver" : "MainMenu");
        }
        else if (step == "back")
        {
            Hold(KeyCode.Escape);
        }
        else
        {
            Console.WriteLine("unknown step: " + step);
            Console.WriteLine("steps: a block number 1-" + side * side + ", up, down, left, right, swipe up|down|left|right, restart, close, menu, back");
        }
    }

    // A button's OnClick calls the game's public method, and the frames go on.
    public void Click(string method)
    {
        game.GetType().GetMethod(method).Invoke(game, null);
        Engine.Frame();
    }

    public void Hold(KeyCode key)
    {
        // The key is held for exactly one frame, then cleared, so later frames never see it still
        // down.
        Input.keys.Add(key);
        Engine.Frame();
        Input.keys.Clear();
    }

    // A one-finger drag: it begins in one frame and ends in the next, a quarter of the screen away.
    public void Swipe(string direction)
    {
        // This is integer division. With Screen.height 1920 the length is 480, so "swipe right"
        // drags from (500,500) to (980,500).
        float length = Screen.height / 4;
        float x = direction == "right" ? length : direction == "left" ? -length : 0;
        float y = direction == "up" ? length : direction == "down" ? -length : 0;
        Drag(x, y);
    }

    public void Drag(float x, float y)
    {
        Input.touches.Add(new Touch { position = new Vector3(500, 500, 0), phase = TouchPhase.Began });
        Engine.Frame();
        // The began touch is replaced in place, so touchCount stays 1. The script sees the start
        // in one frame and the end in the next.
        Input.touches[0] = new Touch { position = new Vector3(500 + x, 500 + y, 0), phase = TouchPhase.Ended };
        Engine.Frame();
        Input.touches.Clear();
    }

    public void Print()
    {
        string blockColour = "";
        string emptyColour = "";
        for (int row = 0; row < side; row++)
        {
            string line = "";
            for (int i = row * side + 1; i <= row * side + side; i++)
            {
                line += "[" + texts[i].text.PadLeft(2) + "]";
                // An empty text marks the empty place. Each printed colour is that of the last
                // block of its kind met in row order.
                if (texts[i].text == string.Empty)
                {
                    emptyColour = ColourName(blocks[i].color);
                }
                else
                {
                    blockColour = ColourName(blocks[i].color);
                }
            }
            Console.WriteLine(line);
        }
        Console.WriteLine("blocks " + blockColour + ", empty place " + emptyColour);
        if (gameOverImage.gameObject.activeSelf)
        {
            Console.WriteLine(gameOverText.text);
        }
    }

    private static string ColourName(Color colour)
    {
        string[] names = { "blue", "yellow", "red", "black", "green", "cyan", "magenta" };
        foreach (string name in names)
        {
            // Equals on the boxed Color compares r, g, b and a, so only exact matches get a name.
            // Any other colour prints as "r,g,b".
            if (typeof(Color).GetProperty(name).GetValue(null).Equals(colour))
            {
                return name;
            }
        }
        return colour.r + "," + colour.g + "," + colour.b;
    }
}
