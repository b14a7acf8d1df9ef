/*
 * Walks the main menu from its intro to a new run. MainMenuScene.Build fills the scene, and the
 * Canvas's MenuButtons methods stand in for clicks. Engine.Run lets each panel fade finish before
 * the CanvasGroup alpha, the PlayerPrefs values and the active scene are checked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class MainMenuTests : EngineTest
    {
        static float Alpha(string panel) => MainMenuScene.Panel(panel).GetComponent<CanvasGroup>().alpha;

        [Fact]
        public void IntroShowsMainThenPlayThenNewGameStartsARun()
        {
            Engine.Load("MainMenu", MainMenuScene.Build);
            Engine.Run(1f);
            Assert.Equal(1f, Alpha("MainMenu"));
            Assert.False(MainMenuScene.Panel("PlayMenu").activeSelf);

            var buttons = GameObject.Find("Canvas").GetComponent<MenuButtons>();
            buttons.PlayMenuClicked();
            Engine.Run(1f);
            Assert.False(MainMenuScene.Panel("MainMenu").activeSelf);
            Assert.Equal(1f, Alpha("PlayMenu"));

            buttons.NewGameClicked();
            Engine.Run(1.5f);
            Assert.Equal(3, PlayerPrefs.GetInt("playerLives"));
            Assert.Equal(1, PlayerPrefs.GetInt("saveExists"));
            Assert.Equal("LoadingScreenShipSelect", SceneManager.GetActiveScene().name);
        }
    }
}
