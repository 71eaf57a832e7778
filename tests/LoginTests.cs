using System;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoginTests : SceneTest
{
    // A device of its own; the country sets up its player on the PlayFab stand-in, else the device is new.
    private static PlayFabPlayer NewDevice(string country)
    {
        SystemInfo.deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
        if (country == null)
        {
            return null;
        }
        PlayFabPlayer player = PlayFabClientAPI.Player(SystemInfo.deviceUniqueIdentifier);
        player.Email = "player@example.com";
        player.CountryCode = country;
        return player;
    }

    [Theory]
    [InlineData("DE", 0, "consent")]
    [InlineData("GB", 0, "consent")]
    [InlineData("DE", 1, "mainmenu")]
    [InlineData("US", 0, "mainmenu")]
    [InlineData(null, 0, "mainmenu")]
    public void SignInReadsTheAccountAndAsksForConsentInTheListedCountries(string country, int savedConsent, string scene)
    {
        NewDevice(country);
        // SceneTest resets consent to 0 before each test. A saved 1 skips the consent scene, as
        // the DE row with 1 shows.
        PlayerPrefs.SetInt("consent", savedConsent);

        Login login = Program.StartLogin();

        Assert.Equal(new[] { scene }, SceneManager.asked);
        // Player returns the player already made for this device, so its id must match the one
        // Login kept, even for a device that was new.
        Assert.Equal(PlayFabClientAPI.Player(SystemInfo.deviceUniqueIdentifier).PlayFabId, login.ID);
        Assert.Equal(country == null ? null : "player@example.com", login._email);
        Assert.False(login.noAds);
    }

    [Fact]
    public void PurchasesAreReadAtSignInAndNoInterstitialIsShownAfterRemove()
    {
        PlayFabPlayer player = NewDevice("US");
        player.ItemIds.Add("remove");
        player.VirtualCurrency["CR"] = 50;

        Login login = Program.StartLogin();
        Assert.True(login.noAds);
        Assert.Equal(50, login.credits);

        // The scene's start and the two clicks would show one interstitial by the count in
        // GameTests, so no AdMob line shows that noAds holds the ad back.
        string shown = Output(() =>
        {
            PuzzleScene scene = Start("GameEasyN");
            scene.Click("Start");
            scene.Click("Start");
        });
        Assert.DoesNotContain("AdMob", shown);
    }

    // The profile lost: no consent is known, the inventory is still read. The inventory lost: the consent still holds.
    [Theory]
    [InlineData("/Client/GetPlayerProfile", "mainmenu", true)]
    [InlineData("/Client/GetUserInventory", "consent", false)]
    public void AFailedRequestAfterTheSignInStillAsksForTheNextSceneOnce(string endpoint, string scene, bool noAds)
    {
        NewDevice("DE").ItemIds.Add("remove");
        PlayFabClientAPI.unreachable.Add(endpoint);

        Login login = Program.StartLogin();
        Assert.Equal(new[] { scene }, SceneManager.asked);
        Assert.Equal(noAds, login.noAds);

        // emailLogin makes Login read again in the next frame. That second read must not ask for
        // another scene.
        login.emailLogin = true;
        Engine.Frame();
        Assert.Equal(new[] { scene }, SceneManager.asked);
    }

    [Fact]
    public void ARefusedSignInGoesOnToTheMainMenu()
    {
        SystemInfo.deviceUniqueIdentifier = string.Empty;

        Login login = Program.StartLogin();

        Assert.Equal(new[] { "mainmenu" }, SceneManager.asked);
        Assert.Null(login.ID);
    }

    [Fact]
    public void AnEmailLoginReadsTheInventoryAgainInTheNextFrame()
    {
        PlayFabPlayer player = NewDevice("US");
        Login login = Program.StartLogin();
        // The purchase is added after the sign-in, so only the read brought on by emailLogin can
        // see it.
        player.ItemIds.Add("remove");

        login.emailLogin = true;
        Engine.Frame();

        Assert.True(login.noAds);
        Assert.False(login.emailLogin);
        Assert.Equal(new[] { "mainmenu" }, SceneManager.asked);
    }

    [Fact]
    public void OneLoginLivesAcrossScenes()
    {
        NewDevice("US");
        Login login = Program.StartLogin();

        // After a second Login is added, a frame runs and a scene loads, the first Login must be
        // the only one left.
        new GameObject("Login").AddComponent<Login>();
        Engine.Frame();
        SceneManager.LoadScene("GameEasyN");

        Assert.Equal(new UnityEngine.Object[] { login }, UnityEngine.Object.FindObjectsOfType(typeof(Login)));
        Assert.Equal(new[] { "mainmenu", "GameEasyN" }, SceneManager.asked);
    }
}
