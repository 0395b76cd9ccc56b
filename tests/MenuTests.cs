/*
 * Walks the scenes around play: the first-start language choice, the main menu's new-game panel
 * with its locked locations and length marks, the preloader, the menu buttons and the pause menu
 * inside a level. Tests move between scenes with clicks and check the loaded scene name, the shown
 * texts and the Global fields that the clicks set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Start and language, main menu and new game, preloader.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void FirstStartAsksTheLanguageThenTheMenuSpeaksIt()
    {
        // The first start shows the language scene; English is stored as 2, and the second start
        // after Engine.Reset is expected to go straight to the menu.
        Program.Start();
        Assert.Equal("language", Application.loadedLevelName);
        Run("click btnEnglish", "click btnNewGame");
        Assert.Equal(2, PlayerPrefs.GetInt("LANGUAGE"));
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal("Choose location", Text("menu1_0"));
        Run("click location1", "wait 1", "hold w 4");
        Assert.Equal("18-11", Application.loadedLevelName);
        Assert.Equal("ice", Find<Player>().surface);

        Engine.Reset();
        Program.Start();
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void RussianIsStoredAsOne()
    {
        Program.Start();
        Run("click btnRussian", "click btnNewGame");
        Assert.Equal(1, Global.LANGUAGE);
        Assert.Equal("Выбери место", Text("menu1_0"));
    }

    [Fact]
    public void NewGamePanelLocksLocationsPastAllowLevelAndMarksTheLength()
    {
        Global.LANGUAGE = 2;
        // With AllowLevel 3, locations 1 to 3 stay clickable and lock images show on 4 to 6;
        // location 1 has no lock.
        Global.AllowLevel = 3;
        Load("menu");
        Run("click btnNewGame", "click duration2");
        Assert.Equal(2, Global.gamelenght);
        Assert.Equal(800, Global.hrad);
        Assert.Equal(new[] { true, true, true, false, false, false },
            Enumerable.Range(1, 6).Select(i => Go("location" + i).GetComponent<Button>().interactable));
        Assert.Equal(new[] { false, false, true, true, true },
            Enumerable.Range(2, 5).Select(i => Go("lock_loc" + i).GetComponent<Image>().enabled));
        // The chosen length's mark is clear while the others keep alpha 0.1: duration2 clears
        // lenmark2, and duration5 clears lenmark4.
        Assert.Equal(new[] { 0.1f, 0f, 0.1f, 0.1f }, Enumerable.Range(1, 4).Select(i => Go("lenmark" + i).GetComponent<Image>().color.a));
        Run("click duration5");
        Assert.Equal(0f, Go("lenmark4").GetComponent<Image>().color.a);

        Run("click btnBack");
        Assert.True(Go("MainMenu").activeSelf);
        Assert.Null(Go("NewGame"));
    }

    [Fact]
    public void ALocationGoesThroughThePreloaderIntoTheLevel()
    {
        // Language 1 picks the Russian preloader image, and after 0.1 seconds the progress bar is
        // expected to be partly filled.
        Global.LANGUAGE = 1;
        Load("menu");
        Run("click btnNewGame", "click location1", "wait 0.1");
        Assert.Equal(1, Global.level);
        Assert.Equal("preloader", Application.loadedLevelName);
        Assert.Equal("i/1024ru", Go("Image").GetComponent<Image>().sprite.name);
        float bar = Go("p2").GetComponent<RectTransform>().anchorMax.x;
        Assert.InRange(bar, 0.47f, 0.9f);
        Run("wait 0.5");
        Assert.Equal("18-11", Application.loadedLevelName);
        Run("wait 0.1");
        Assert.Equal("40", Text("wood_txt"));
    }

    [Fact]
    public void MenuButtonsLoadQuitAndClickUnlessSoundIsOff()
    {
        Load("menu");
        var click = Go("click5").GetComponent<AudioSource>();
        Run("click btnPlay");
        Assert.True(click.isPlaying);
        Assert.Equal("preloader", Application.loadedLevelName);

        Load("menu");
        // SFX 1 means sound off, so the click sound stays silent.
        Global.SFX = 1;
        Run("click btnQuit");
        Assert.False(Go("click5").GetComponent<AudioSource>().isPlaying);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void InsideTheLevelMenuContinueAndLocationsWork()
    {
        Level();
        Run("click btnPause", "wait 0.1");
        Global.isPlaying = false;
        Run("click btnContinue");
        Assert.True(Global.isPlaying);
        Assert.Null(Go("PauseMenu"));

        // Choosing a location from the pause menu starts the run over, so the meat count is back
        // to 0.
        Global.MEAT = 5;
        Run("click btnPause", "click btnLocations", "click location1");
        Assert.Equal("18-11", Application.loadedLevelName);
        Assert.Equal(0, Global.MEAT);
        Assert.Null(Go("NewGame"));

        Run("click btnPause", "click btnNewGame");
        Assert.Equal("menu", Application.loadedLevelName);
        Level();
        Run("click btnPause", "click btnMenu");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void GameOverContinueLoadsThePreloader()
    {
        Level();
        Find<UI_shooter>().ShowEndMsg();
        Run("click btnRepeat");
        Assert.Equal("preloader", Application.loadedLevelName);
    }
}
