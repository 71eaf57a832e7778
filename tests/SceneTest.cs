using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: the tests run one at a time, each on an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    /// <summary>
    /// One row per game, for theories that run on every game.
    /// </summary>
    public static IEnumerable<object[]> Games = PuzzleScene.Sides.Keys.Select(game => new object[] { game });

    protected SceneTest()
    {
        SceneManager.LoadScene("empty");
        // A Login lives on across scene loads, so loading the empty scene alone does not remove
        // the last test's Login.
        foreach (Login login in UnityEngine.Object.FindObjectsOfType(typeof(Login)))
        {
            UnityEngine.Object.Destroy(login.gameObject);
        }
        SceneManager.asked.Clear();
        PlayFab.PlayFabClientAPI.unreachable.Clear();
        // Every test starts with these saved values at zero.
        PlayerPrefs.SetInt("countStart", 0);
        PlayerPrefs.SetInt("consent", 0);
    }

    // The scene of a game, after its first frame.
    protected static PuzzleScene Start(string game)
    {
        PuzzleScene scene = new PuzzleScene(game);
        Engine.Frame();
        return scene;
    }

    protected static string Board(PuzzleScene scene)
    {
        return string.Join(",", scene.texts.Skip(1).Select(text => text.text));
    }

    // The number that a block's text stands for: 1, 2, ... or A, B, ..., Z, AA, ..., II.
    protected static int Number(string text)
    {
        int number;
        if (int.TryParse(text, out number))
        {
            return number;
        }
        // Only the length and the first letter count: "C" gives 3, "AA" gives 27, "II" gives 35.
        return (text.Length - 1) * 26 + text[0] - 'A' + 1;
    }

    // What the engine and the stand-ins write to the console while the action runs.
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally, so a failing action does not leave later tests writing into
            // this buffer.
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
