/*
 * Drives the game-over scene through its button handlers and checks the panels, score tables,
 * currency, sounds and saved preferences that result. Build recreates the scene's objects under
 * the names the scene scripts look up. Each test seeds PlayerPrefs before Engine.Load so the
 * scripts can read them from the start, then advances time with Engine.Run or Engine.Step. SaveRun
 * writes scores for all eight levels, so the route in selectedPath1 and selectedPath2 decides
 * which of them a table shows. Every Build reassigns the fields, so after a reload they point at
 * the new scene's panels and buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class GameOverTests : EngineTest
    {
        GameObject gameOver, victory, credits;
        GameOverButtons buttons;

        /// <summary>
        /// Reads the text of a named Text object; GameObject.Find only finds active objects, so the
        /// object must be active when this is called.
        /// </summary>
        static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;

        // The GameOver scene's objects, by the names GameOverButtons looks up.
        void Build()
        {
            // Tagged MainCamera so it is the scene's main camera, and given a texture for its
            // fade.
            var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
            camera.AddComponent<FadeInOut>().fadeOutTexture = new Texture2D();
            new GameObject("GameManager", typeof(GameManagerGameOver));
            var audioManager = new GameObject("AudioManager", typeof(AudioSource));
            audioManager.AddComponent<FadeInMusic>().backgroundMusic = audioManager.GetComponent<AudioSource>();

            var canvas = new GameObject("Canvas", typeof(AudioSource));
            buttons = canvas.AddComponent<GameOverButtons>();
            buttons.buttonSFX = canvas.GetComponent<AudioSource>();
            // Named clips let a test read which one the button source last took, as with "error"
            // and "credits" below.
            foreach (string clip in new[] { "credits", "confirm", "purchase", "error" })
                buttons.listOfSFX.Add(new AudioClip { name = clip });
            new GameObject("CurrencyText", typeof(Text)).transform.parent = canvas.transform;

            // The three panels sit under the canvas, and each score table is a child of its own
            // panel, which the route test reads back with transform.Find.
            gameOver = new GameObject("GameOverScreen", typeof(CanvasGroup));
            victory = new GameObject("VictoryMenu", typeof(CanvasGroup));
            credits = new GameObject("CreditsMenu", typeof(CanvasGroup));
            foreach (GameObject panel in new[] { gameOver, victory, credits })
                panel.transform.parent = canvas.transform;
            new GameObject("scoreTableG", typeof(Text)).transform.parent = gameOver.transform;
            new GameObject("scoreTableV", typeof(Text)).transform.parent = victory.transform;
        }

        // Level N scored N*100 in N*10 seconds (the asteroid field is 7, the boss 8).
        static void SaveRun(int path1, int path2)
        {
            PlayerPrefs.SetInt("selectedPath1", path1);
            PlayerPrefs.SetInt("selectedPath2", path2);
            // For route (1, 1) the table lists levels 1, 2, 4, 7 and 8: scores 100+200+400+700+800
            // = 2200, and times 10+20+40+70+80 = 220 s, shown as 03:40.
            string[] levels = { "1", "2", "3", "4", "5", "6", "7AsteroidField", "8Boss" };
            for (int i = 0; i < levels.Length; i++)
            {
                PlayerPrefs.SetInt("GameLevel" + levels[i] + "Score", (i + 1) * 100);
                PlayerPrefs.SetFloat("GameLevel" + levels[i] + "CompletionTime", (i + 1) * 10f);
            }
        }

        [Fact]
        public void GameOverShowsTheRouteAndAContinueReturnsToTheMap()
        {
            SaveRun(1, 1);
            // GameOverScene 1 selects the game-over panel and 0 the victory panel. A continue is
            // expected to cost 200: the 250 here leaves 50, while 199 in the next test is too
            // little.
            PlayerPrefs.SetInt("GameOverScene", 1);
            PlayerPrefs.SetInt("upgradeCurrency", 250);
            PlayerPrefs.SetInt("playerLives", 0);
            // With this vibration option on, a successful purchase is expected to vibrate once.
            PlayerPrefs.SetInt("OtherVibrationOption", 1);
            Engine.Load("GameOver", Build);
            Engine.Run(1f);
            Assert.Equal(1f, gameOver.GetComponent<CanvasGroup>().alpha);
            Assert.True(gameOver.GetComponent<CanvasGroup>().interactable);
            Assert.False(victory.activeSelf);
            Assert.Equal("100\n200\n400\n700\n800\n\n03:40\n2200", Shown("scoreTableG"));
            Assert.Equal("250", Shown("CurrencyText"));

            // The shown currency drops at once, but the saved values change only after the fade.
            buttons.BuyContinueClicked();
            Assert.Equal("50", Shown("CurrencyText"));
            Assert.Equal(1, Handheld.vibrations);
            // After 1.1 s the purchase is saved, lives go from 0 back to 3, continuingGame is set
            // and the map's loading screen is the active scene.
            Engine.Run(1.1f);
            Assert.Equal(50, PlayerPrefs.GetInt("upgradeCurrency"));
            Assert.Equal(3, PlayerPrefs.GetInt("playerLives"));
            Assert.Equal(1, PlayerPrefs.GetInt("continuingGame"));
            Assert.Equal("LoadingScreenMap", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void AContinueWithTooLittleCurrencyPlaysTheErrorAndSpendsNothing()
        {
            PlayerPrefs.SetInt("GameOverScene", 1);
            PlayerPrefs.SetInt("upgradeCurrency", 199);
            PlayerPrefs.SetInt("playerLives", 0);
            Engine.Load("GameOver", Build);
            Engine.Run(0.5f);

            buttons.BuyContinueClicked();
            // A refused purchase plays the error clip at once. The two further seconds show that
            // nothing is spent, no lives are restored and the scene stays the same.
            Assert.Equal("error", buttons.buttonSFX.clip.name);
            Assert.True(buttons.buttonSFX.isPlaying);
            Engine.Run(2f);
            Assert.Equal(199, PlayerPrefs.GetInt("upgradeCurrency"));
            Assert.Equal("199", Shown("CurrencyText"));
            Assert.Equal(0, PlayerPrefs.GetInt("playerLives"));
            Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void EachRouteListsItsOwnLevelsOnBothTables()
        {
            (int, int, string)[] routes =
            {
                (1, 1, "100\n200\n400\n700\n800\n\n03:40\n2200"),
                (1, 2, "100\n200\n500\n700\n800\n\n03:50\n2300"),
                (2, 2, "100\n300\n500\n700\n800\n\n04:00\n2400"),
                (2, 3, "100\n300\n600\n700\n800\n\n04:10\n2500"),
                (0, 0, ""), // no route chosen: the tables keep the scene's text
            };
            // Each route reloads the scene with fresh objects, and one Step is enough for both
            // tables to fill. Path1 1 or 2 picks level 2 or 3, and path2 1 to 3 picks level 4 to
            // 6. So (2, 3) gives 100+300+600+700+800 = 2500 in 250 s, shown as 04:10. With (0, 0)
            // both tables keep the empty text that Build gave them.
            foreach (var (path1, path2, table) in routes)
            {
                SaveRun(path1, path2);
                Engine.Load("GameOver", Build);
                Engine.Step();
                Assert.Equal(table, gameOver.transform.Find("scoreTableG").GetComponent<Text>().text);
                Assert.Equal(table, victory.transform.Find("scoreTableV").GetComponent<Text>().text);
            }
        }

        [Fact]
        public void VictoryShowsItsPanelThenCreditsWithTheirLinks()
        {
            // GameOverScene 0 shows the victory panel and deactivates the game-over one.
            PlayerPrefs.SetInt("GameOverScene", 0);
            Engine.Load("GameOver", Build);
            Engine.Run(1f);
            Assert.Equal(1f, victory.GetComponent<CanvasGroup>().alpha);
            Assert.False(gameOver.activeSelf);

            // One second after the credits button, the victory panel is off, the credits are fully
            // shown and the credits clip is on the button source.
            buttons.FadeInCreditsMenuClicked();
            Engine.Run(1f);
            Assert.False(victory.activeSelf);
            Assert.Equal(1f, credits.GetComponent<CanvasGroup>().alpha);
            Assert.Equal("credits", buttons.buttonSFX.clip.name);

            // Each portfolio button opens its own link, which the test reads back through
            // Application.lastOpenedURL.
            buttons.PortfolioArtistClicked();
            Assert.Equal("http://artist-portfolio.example", Application.lastOpenedURL);
            buttons.PortfolioProgrammerClicked();
            Assert.Equal("http://programmer-portfolio.example", Application.lastOpenedURL);
            buttons.PortfolioUXClicked();
            Assert.Equal("http://ux-portfolio.example", Application.lastOpenedURL);
            buttons.PortfolioProducerClicked();
            Assert.Equal("http://www.producer-portfolio.example/", Application.lastOpenedURL);
        }

        /// <summary>
        /// The state both reset buttons must leave: three lives, level 0, not continuing, a save
        /// marked as existing, and every level's score and time at 0.
        /// </summary>
        static void AssertRunReset()
        {
            Assert.Equal(3, PlayerPrefs.GetInt("playerLives"));
            Assert.Equal(0, PlayerPrefs.GetInt("currentLevel"));
            Assert.Equal(0, PlayerPrefs.GetInt("continuingGame"));
            Assert.Equal(1, PlayerPrefs.GetInt("saveExists"));
            foreach (string level in new[] { "1", "2", "3", "4", "5", "6", "7AsteroidField", "8Boss" })
            {
                Assert.Equal(0, PlayerPrefs.GetInt("GameLevel" + level + "Score"));
                Assert.Equal(0f, PlayerPrefs.GetFloat("GameLevel" + level + "CompletionTime"));
            }
        }

        [Fact]
        public void StartOverAndExitClearTheRunButKeepCurrency()
        {
            // Start over is expected to leave newGame at 0 and the currency at 300, and to go to
            // ship selection.
            SaveRun(2, 3);
            PlayerPrefs.SetInt("currentLevel", 6);
            PlayerPrefs.SetInt("continuingGame", 1);
            PlayerPrefs.SetInt("upgradeCurrency", 300);
            PlayerPrefs.SetInt("newGame", 0);
            Engine.Load("GameOver", Build);
            Engine.Run(0.5f);
            buttons.StartOverClicked();
            Engine.Run(1.1f);
            AssertRunReset();
            Assert.Equal(0, PlayerPrefs.GetInt("newGame"));
            Assert.Equal(300, PlayerPrefs.GetInt("upgradeCurrency"));
            Assert.Equal("LoadingScreenShipSelect", SceneManager.GetActiveScene().name);

            // DeleteAll clears every key, so the exit half starts without GameOverScene, currency
            // or newGame. Exit is expected to set newGame to 1 and load the main menu.
            PlayerPrefs.DeleteAll();
            SaveRun(1, 2);
            PlayerPrefs.SetInt("currentLevel", 4);
            Engine.Load("GameOver", Build);
            Engine.Run(0.5f);
            buttons.ExitGameClicked();
            Engine.Run(1.1f);
            AssertRunReset();
            Assert.Equal(1, PlayerPrefs.GetInt("newGame"));
            Assert.Equal("LoadingScreenMainMenu", SceneManager.GetActiveScene().name);
        }
    }
}
