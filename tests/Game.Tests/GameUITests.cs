/*
 * Checks the in-level UI buttons of a level that LevelScene builds: pausing, the options menu,
 * resuming, exiting to the main menu and the wave banner sounds. A menu is judged by the alpha of
 * its CanvasGroup. A sound is judged by the name of the clip on the canvas source, which
 * LevelScene fills with clips named SFX0 to SFX8 by list index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class GameUITests : EngineTest
    {
        static GameUIButtons Buttons => LevelScene.Canvas.GetComponent<GameUIButtons>();
        /// <summary>
        /// Null when the source has no clip yet.
        /// </summary>
        static string Sound => LevelScene.Canvas.GetComponent<AudioSource>().clip?.name;

        /// <summary>
        /// GameObject.Find skips inactive objects, so a menu that has been switched off reads as 0
        /// instead of throwing.
        /// </summary>
        static float Alpha(string menu)
        {
            GameObject go = GameObject.Find(menu);
            return go == null ? 0f : go.GetComponent<CanvasGroup>().alpha;
        }

        [Fact]
        public void PauseStopsTimeOverTheGameThenOptionsResumeAndExitToTheMenu()
        {
            LevelScene.Play();
            Engine.Step();
            Assert.Equal(0f, Alpha("PauseMenu"));
            Buttons.PauseMenuPressed();
            Engine.Run(0.5f);
            // While paused the time scale is 0 and the game UI is deactivated, so Find no longer
            // sees it.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(1f, Alpha("PauseMenu"));
            Assert.Equal(1f, Alpha("BlackOverlay"));
            Assert.Null(GameObject.Find("GameUI"));

            Buttons.OptionsMenuPressed();
            Engine.Run(0.5f);
            Assert.Equal(1f, Alpha("OptionsMenu"));
            Assert.Equal(0f, Alpha("PauseMenu"));
            // Opening the options plays clip 0 and swaps the pause menu out for the options menu.
            Assert.Equal("SFX0", Sound);
            Buttons.PauseMenuPressed();
            Engine.Run(0.5f);
            Assert.Equal(0f, Alpha("OptionsMenu"));
            Assert.Equal(1f, Alpha("PauseMenu"));

            Buttons.GameMenuPressed();
            Engine.Run(0.5f);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(1f, Alpha("GameUI"));
            Assert.Equal(1f, Alpha("ScoreUI"));
            Assert.Equal(0f, Alpha("PauseMenu"));

            Buttons.PauseMenuPressed();
            // Exit is pressed while paused. The scene is expected to still be GameLevel1 after 1.4
            // s, to be the main menu's loading screen by 1.6 s, and to leave the time scale back
            // at 1.
            Buttons.ExitToMenuPressed();
            Assert.Equal("SFX1", Sound);
            Engine.Run(1.4f);
            Assert.Equal("GameLevel1", SceneManager.GetActiveScene().name);
            Engine.Run(0.2f);
            Assert.Equal("LoadingScreenMainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ResumeFromTheOptionsHidesThemAndPausingAgainMidFadeShowsThePauseMenu()
        {
            LevelScene.Play();
            Buttons.PauseMenuPressed();
            Engine.Run(0.5f);
            Buttons.OptionsMenuPressed();
            Engine.Run(0.5f);
            Buttons.GameMenuPressed();
            Engine.Run(0.5f);
            Assert.Null(GameObject.Find("OptionsMenu"));
            Assert.Equal(1f, Alpha("GameUI"));

            // Resuming and then pausing again 0.1 s later, in the middle of the resume fade, must
            // still end with the pause menu fully shown and interactable and the game UI off.
            Buttons.PauseMenuPressed();
            Engine.Run(0.5f);
            Buttons.GameMenuPressed();
            Engine.Run(0.1f);
            Buttons.PauseMenuPressed();
            Engine.Run(1f);
            Assert.Equal(1f, Alpha("PauseMenu"));
            Assert.True(GameObject.Find("PauseMenu").GetComponent<CanvasGroup>().interactable);
            Assert.Equal(1f, Alpha("BlackOverlay"));
            Assert.Null(GameObject.Find("GameUI"));
        }

        [Fact]
        public void WaveBannersPlayTheWaveOrTheBossSoundAndGameOverItsOwn()
        {
            // The planet name picks the waves. After 1.2 s the first banner's sound is SFX5, game
            // over switches it to SFX6 at once, and Planet 8 plays SFX7 instead.
            LevelScene.Play("Planet 1");
            Engine.Run(1.2f);
            Assert.Equal("SFX5", Sound);
            LevelScene.Manager.GetComponent<NewWave>().StartGameOver();
            Assert.Equal("SFX6", Sound);

            // Play loads a new scene, so LevelScene's fields now point at that scene's objects.
            LevelScene.Play("Planet 8");
            Engine.Run(1.2f);
            Assert.Equal("SFX7", Sound);
        }
    }
}
