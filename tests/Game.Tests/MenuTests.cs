/*
 * Exercises the main menu's buttons through MenuButtons on the Canvas. OpenMenu reloads the scene
 * and waits out its one-second intro, so each test starts on the main panel. Tests then call
 * button methods, let the one-second panel fades run, and check panel state, the click sound,
 * PlayerPrefs, the scene that loads next, quitting, opened links and the vibration count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : EngineTest
    {
        /// <summary>
        /// Per-level key prefixes. The new-game test seeds and checks "Score" and "CompletionTime"
        /// under each one.
        /// </summary>
        static readonly string[] Levels = { "GameLevel1", "GameLevel2", "GameLevel3", "GameLevel4", "GameLevel5", "GameLevel6", "GameLevel7AsteroidField", "GameLevel8Boss" };

        static float Alpha(string panel) => MainMenuScene.Panel(panel).GetComponent<CanvasGroup>().alpha;
        /// <summary>
        /// True only for a panel that is active and has finished fading in to full alpha.
        /// </summary>
        static bool Shown(string panel) => MainMenuScene.Panel(panel).activeSelf && Alpha(panel) == 1f;
        static string Scene() => SceneManager.GetActiveScene().name;

        // The main menu after its intro, showing the main panel.
        static MenuButtons OpenMenu()
        {
            Engine.Load("MainMenu", MainMenuScene.Build);
            Engine.Run(1f);
            return GameObject.Find("Canvas").GetComponent<MenuButtons>();
        }

        [Fact]
        public void OptionsAndCreditsPanelsTakeTurnsWithClickSounds()
        {
            MenuButtons menu = OpenMenu();
            var sfx = GameObject.Find("Canvas").GetComponent<AudioSource>();
            // The click sound starts at once, before any fade has run.
            menu.OptionsMenuClicked();
            Assert.True(sfx.isPlaying);
            Assert.Equal("buttonClick", sfx.clip.name);
            Engine.Run(1f);
            Assert.False(MainMenuScene.Panel("MainMenu").activeSelf);
            Assert.True(Shown("OptionsMenu"));
            Assert.True(MainMenuScene.Panel("OptionsMenu").GetComponent<CanvasGroup>().interactable);

            menu.CreditsMenuClicked();
            Engine.Run(1f);
            Assert.False(MainMenuScene.Panel("OptionsMenu").activeSelf);
            Assert.True(Shown("CreditsMenu"));

            // Back from the credits to the options, then to the main panel.
            menu.PlayBackButtonSFX();
            Assert.Equal("buttonBack", sfx.clip.name);
            menu.OptionsMenuClicked();
            Engine.Run(1f);
            Assert.False(MainMenuScene.Panel("CreditsMenu").activeSelf);
            Assert.True(Shown("OptionsMenu"));
            menu.MainMenuClicked();
            Engine.Run(1f);
            Assert.False(MainMenuScene.Panel("OptionsMenu").activeSelf);
            Assert.True(Shown("MainMenu"));
        }

        [Fact]
        public void NewGameClearsTheWholeLastRunAndOpensShipSelect()
        {
            // A used save is seeded with one life, level 6 reached, continuingGame set and scores
            // and times for every level, so the reset can be seen on each key.
            PlayerPrefs.SetInt("saveExists", 1);
            PlayerPrefs.SetInt("playerLives", 1);
            PlayerPrefs.SetInt("currentLevel", 6);
            PlayerPrefs.SetInt("continuingGame", 1);
            foreach (string level in Levels)
            {
                PlayerPrefs.SetInt(level + "Score", 1200);
                PlayerPrefs.SetFloat(level + "CompletionTime", 95.5f);
            }
            MenuButtons menu = OpenMenu();
            menu.PlayMenuClicked();
            Engine.Run(1f);
            menu.NewGameClicked();
            // 1.5 s is enough for the fade and the switch to the ship-select loading screen.
            Engine.Run(1.5f);

            Assert.Equal("LoadingScreenShipSelect", Scene());
            Assert.Equal(3, PlayerPrefs.GetInt("playerLives"));
            Assert.Equal(0, PlayerPrefs.GetInt("currentLevel"));
            Assert.Equal(0, PlayerPrefs.GetInt("continuingGame"));
            foreach (string level in Levels)
            {
                Assert.Equal(0, PlayerPrefs.GetInt(level + "Score"));
                Assert.Equal(0f, PlayerPrefs.GetFloat(level + "CompletionTime"));
            }
        }

        [Fact]
        public void ContinueIsOffWithoutASaveAndOpensTheMapOnlyWithAShip()
        {
            MenuButtons menu = OpenMenu();
            menu.PlayMenuClicked();
            Engine.Run(1f);
            // With no saveExists key, Continue cannot be clicked.
            Assert.False(GameObject.Find("ButtonContinue").GetComponent<Button>().interactable);

            PlayerPrefs.SetInt("saveExists", 1);
            PlayerPrefs.SetInt("shipSelected", 2);
            // The menu is reloaded so the Continue button reads the new save values.
            menu = OpenMenu();
            menu.PlayMenuClicked();
            Engine.Run(1f);
            Assert.True(GameObject.Find("ButtonContinue").GetComponent<Button>().interactable);
            menu.ContinueGameClicked();
            // At 0.9 s the menu is still showing, and by 1.1 s the map loading screen has opened,
            // so the switch comes between the two.
            Engine.Run(0.9f);
            Assert.Equal("MainMenu", Scene());
            Engine.Run(0.2f);
            Assert.Equal("LoadingScreenMap", Scene());
            Assert.Equal(1, PlayerPrefs.GetInt("continuingGame"));
            Assert.Equal(0, PlayerPrefs.GetInt("newGame"));

            // With no ship chosen, Continue goes to ship selection instead of the map.
            PlayerPrefs.SetInt("shipSelected", 0);
            OpenMenu().ContinueGameClicked();
            Engine.Run(1.1f);
            Assert.Equal("LoadingScreenShipSelect", Scene());
        }

        [Fact]
        public void TutorialFadesOutAndOpensTheTutorialLoadingScreen()
        {
            OpenMenu().TutorialClicked();
            Engine.Run(1.1f);
            Assert.Equal("LoadingScreenTutorial", Scene());
            // tutorialMenu is set to 1 when the tutorial is started from this menu.
            Assert.Equal(1, PlayerPrefs.GetInt("tutorialMenu"));
        }

        [Fact]
        public void ExitShowsTheExitPanelGoesBlackAndQuitsAfterThreeSeconds()
        {
            MenuButtons menu = OpenMenu();
            menu.ExitMenuClicked();
            Engine.Run(1f);
            Assert.False(MainMenuScene.Panel("MainMenu").activeSelf);
            Assert.True(Shown("ExitMenu"));
            // By 3 s after the click the camera fade is fully black, and quitting has not happened
            // yet.
            Engine.Run(2f);
            Assert.Equal(1f, GameObject.Find("Main Camera").GetComponent<FadeInOut>().alpha);
            Assert.False(Application.hasQuit);
            // The quit arrives between 3 and 3.5 seconds after the click.
            Engine.Run(0.5f);
            Assert.True(Application.hasQuit);
        }

        [Fact]
        public void CreditLinksOpenEachPortfolio()
        {
            // Each of the four credit buttons opens its own link. lastOpenedURL holds only the
            // most recent one.
            MenuButtons menu = OpenMenu();
            menu.PortfolioArtistClicked();
            Assert.Equal("http://artist-portfolio.example", Application.lastOpenedURL);
            menu.PortfolioProgrammerClicked();
            Assert.Equal("http://programmer-portfolio.example", Application.lastOpenedURL);
            menu.PortfolioUXClicked();
            Assert.Equal("http://ux-portfolio.example", Application.lastOpenedURL);
            menu.PortfolioProducerClicked();
            Assert.Equal("http://www.producer-portfolio.example/", Application.lastOpenedURL);
        }

        [Fact]
        public void ButtonsVibrateOnlyWhenTheVibrationOptionIsOn()
        {
            PlayerPrefs.SetInt("OtherVibrationOption", 1);
            MenuButtons menu = OpenMenu();
            // Opening the menu already counts one vibration, and each click with the option on
            // adds one more.
            Assert.Equal(1, Handheld.vibrations);
            menu.PlayMenuClicked();
            Assert.Equal(2, Handheld.vibrations);

            // The count carries over the reload. With the option off, neither click adds to it.
            PlayerPrefs.SetInt("OtherVibrationOption", 0);
            menu = OpenMenu();
            menu.PlayMenuClicked();
            menu.ExitMenuClicked();
            Assert.Equal(2, Handheld.vibrations);
        }
    }
}
