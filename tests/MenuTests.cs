/*
 * Runs the main menu through Play's helpers. Each test loads MainMenu, sends menu messages by
 * object name, and checks labels, PlayerPrefs and printed lines for the bike-one mark, More Games,
 * the Store load, languages and ad consent.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuMarksBikeOneShowsMoreGamesAndPlaysIntoTheStore()
    {
        PlayerPrefs.SetString("ProVersion", "OFF");
        Load("MainMenu");
        // Loading the menu is enough to mark bike one "Collected", unlike the "True" that a Store
        // purchase writes.
        Assert.Equal("Collected", PlayerPrefs.GetString("InCollection1"));
        Assert.True(Active("MoreGamesButton"));
        Call("MenuManager", "MoreGames");
        Assert.Contains("URL opened: https://play.google.com/store/apps/dev", Printed);
        Call("MenuManager", "play");
        Assert.Equal("Loading...", Text("LoadingLabel"));
        // The label changes at once, but the Store scene is only current after 0.1 s of simulated
        // time.
        Wait(0.1f);
        Assert.Equal("Store", Host.SceneName);
    }

    [Fact]
    public void MoreGamesStaysHiddenUnlessProVersionIsOff()
    {
        PlayerPrefs.SetString("ProVersion", "ON");
        Load("MainMenu");
        Assert.False(Active("MoreGamesButton"));
    }

    [Fact]
    public void EachLanguageTranslatesTheLabelsAndEnglishPutsTheNamesBack()
    {
        Load("MainMenu");
        string[][] languages =
        {
            new[] { "ChangeLang_Chin", "开始游戏" }, new[] { "ChangeLang_Dut", "Spelen" },
            new[] { "ChangeLang_Fren", "Jouer" }, new[] { "ChangeLang_Ger", "Spielen" },
            new[] { "ChangeLang_Russ", "Играть" }, new[] { "ChangeLang_Span", "Jugar" }
        };
        foreach (string[] language in languages)
        {
            // Setting DefaultLang back to 1 before each language shows that every non-English
            // choice writes 0 on its own.
            PlayerPrefs.SetInt("DefaultLang", 1);
            Call("Localize", language[0]);
            Assert.Equal(0, PlayerPrefs.GetInt("DefaultLang", 1));
            Assert.Equal(language[1], Text("Play"));
        }
        // The loop ends on Spanish, and the reload keeps Spanish, so the choice outlives the
        // scene.
        Assert.Equal("Elegir idioma", Get<UnityEngine.UI.Text>("Select Language").text);
        Load("MainMenu");
        Assert.Equal("Más juegos", Text("More Games"));
        Call("Localize", "ChangeLang_Eng");
        Assert.Equal(1, PlayerPrefs.GetInt("DefaultLang"));
        Assert.Equal("More Games", Text("More Games"));
        Assert.Equal("Select Language", Get<UnityEngine.UI.Text>("Select Language").text);
    }

    [Fact]
    public void AdsStartWithConsentAndYesOrNoChangeIt()
    {
        Load("MainMenu");
        Assert.Contains("Ads: initialised, consent True", Printed);
        Call("TestAds", "No");
        Call("TestAds", "Interstitials");
        Assert.Contains("Ads: interstitial shown, consent False", Printed);
        Call("TestAds", "Yes");
        Call("TestAds", "Interstitials");
        // The check uses EndsWith because the earlier "consent False" line is still in Printed.
        // Carriage returns are stripped so the expected "\n" matches on any platform.
        Assert.EndsWith("Ads: interstitial shown, consent True\n", Printed.Replace("\r", ""));
    }
}
