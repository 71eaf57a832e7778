/*
 * Deals every game a hundred times with Start and checks that the dealt blocks, read in place
 * order, always hold an even count of pairs that are out of order.
 */
using Xunit;

public class DealTests : SceneTest
{
    [Theory]
    [InlineData("GameEasyN")]
    [InlineData("GameEasyA")]
    [InlineData("GameMediumN")]
    [InlineData("GameMediumA")]
    [InlineData("GameHardN")]
    [InlineData("GameHardA")]
    public void EveryDealHasAnEvenCountOfInversions(string game)
    {
        PuzzleScene scene = new PuzzleScene(game);
        int places = scene.side * scene.side;
        for (int deal = 0; deal < 100; deal++)
        {
            scene.Click("Start");
            int inversions = 0;
            // This covers places 1 to places - 1, which hold the dealt blocks, and leaves out the
            // last place, which the deal leaves empty.
            for (int i = 1; i < places; i++)
            {
                for (int j = i + 1; j < places; j++)
                {
                    if (Number(scene.texts[i].text) > Number(scene.texts[j].text))
                    {
                        inversions++;
                    }
                }
            }
            Assert.Equal(0, inversions % 2);
        }
    }
}
