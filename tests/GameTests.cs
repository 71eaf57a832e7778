using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    [Fact]
    public void StartDealsTheBoardOntoTheBlocks()
    {
        Text[] texts = new Text[10];
        for (int i = 1; i <= 9; i++)
        {
            new GameObject(i.ToString()).AddComponent<Image>();
            texts[i] = new GameObject("T" + i).AddComponent<Text>();
        }
        GameBeginnerN game = new GameObject("GameBeginnerN").AddComponent<GameBeginnerN>();
        game.gameOverImage = new GameObject("GameOver").AddComponent<Image>();
        game.gameOverText = new GameObject("GameOverText").AddComponent<Text>();

        Engine.Frame();

        string[] dealt = new string[8];
        for (int i = 1; i <= 8; i++)
        {
            dealt[i - 1] = texts[i].text;
        }
        System.Array.Sort(dealt);
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7", "8" }, dealt);
        Assert.Equal(string.Empty, texts[9].text);
    }
}
