using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: the tests run one at a time, each on an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        SceneManager.LoadScene("empty");
        foreach (Login login in Object.FindObjectsOfType(typeof(Login)))
        {
            Object.Destroy(login.gameObject);
        }
        SceneManager.asked.Clear();
        PlayerPrefs.SetInt("countStart", 0);
        PlayerPrefs.SetInt("consent", 0);
    }

    // The number that a block's text stands for: 1, 2, ... or A, B, ..., Z, AA, ..., II.
    protected static int Number(string text)
    {
        int number;
        if (int.TryParse(text, out number))
        {
            return number;
        }
        return (text.Length - 1) * 26 + text[0] - 'A' + 1;
    }
}
