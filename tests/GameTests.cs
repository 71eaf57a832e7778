using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void StartDealsTheBoardOntoTheBlocks()
    {
        PuzzleScene scene = new PuzzleScene("GameBeginnerN");

        Engine.Frame();

        string[] dealt = new string[8];
        for (int i = 1; i <= 8; i++)
        {
            dealt[i - 1] = scene.texts[i].text;
        }
        System.Array.Sort(dealt);
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7", "8" }, dealt);
        Assert.Equal(string.Empty, scene.texts[9].text);
    }
}
