/*
 * Checks the game's start-up path in the test engine. A splash object with movie, frame-rate,
 * sleep and landscape components plays its movie, sets up the device and hands over to the main
 * menu, whose camera fade and music then start. The other tests time the camera fade and music
 * fade on their own: clearing from black, fading back to black, a delayed fade while paused, and
 * music fading in and out. Each test loads its scene through Engine and moves time with Step and
 * Run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests : EngineTest
    {
        [Fact]
        public void SplashPlaysTheMovieSetsUpTheDeviceAndOpensTheMenu()
        {
            // The device as the game finds it (Reset leaves the sleep timeout as it was).
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            // Registers the menu builder under the name the splash moves to, so the scene change
            // that follows can build MainMenu.
            Engine.Scenes["MainMenu"] = MainMenuScene.Build;
            Engine.Load("Splash", () =>
            {
                new GameObject("Splash", typeof(PlayMovie), typeof(LockTo60FPS), typeof(NeverDimScreen), typeof(ScreenOrientationLandscape));
            });
            // A single step is expected to be enough for every splash component to act and for the
            // active scene to become MainMenu.
            Engine.Step();
            Assert.Equal("splashIndentTVIIFade.mp4", Handheld.lastMovie);
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
            Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
            // Checks that width and height really swapped, not just that the orientation value was
            // set.
            Assert.True(Screen.width > Screen.height);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

            // The menu clears from black with its music and its main panel.
            Engine.Run(1.1f);
            // After 1.1 s the opening fade has reached 0; the fade test below times it at about
            // one second from black.
            Assert.Equal(0f, GameObject.Find("Main Camera").GetComponent<FadeInOut>().alpha);
            Assert.True(GameObject.Find("AudioManager").GetComponent<AudioSource>().isPlaying);
            Assert.Equal(1f, MainMenuScene.Panel("MainMenu").GetComponent<CanvasGroup>().alpha);
        }

        [Fact]
        public void PortraitSceneTurnsTheScreenUpright()
        {
            // Starting in landscape means the assertion can only pass if the portrait component
            // turned the screen.
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Engine.Load("ShipSelection", () => new GameObject("Orientation", typeof(ScreenOrientationPortrait)));
            Engine.Step();
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
            Assert.True(Screen.width < Screen.height);
        }

        [Fact]
        public void FadeClearsFromBlackAndBeginFadeGoesBackToBlack()
        {
            Engine.Load("MainMenu", MainMenuScene.Build);
            var fade = GameObject.Find("Main Camera").GetComponent<FadeInOut>();
            // Halfway through the roughly one-second fade the alpha is near 0.5, hence the
            // 0.45–0.55 window; the extra 0.6 s overshoots the end, and the alpha must stop at
            // exactly 0.
            Engine.Run(0.5f);
            Assert.InRange(fade.alpha, 0.45f, 0.55f);
            Engine.Run(0.6f);
            Assert.Equal(0f, fade.alpha);

            // With 2f the alpha is expected near 0.5 after only 0.25 s, twice as fast as the
            // opening fade; the 0.3 s that follows overshoots, and the alpha must clamp at 1.
            fade.BeginFade(1, 2f);
            Engine.Run(0.25f);
            Assert.InRange(fade.alpha, 0.45f, 0.55f);
            Engine.Run(0.3f);
            Assert.Equal(1f, fade.alpha);
        }

        [Fact]
        public void DelayedFadeHoldsBlackForItsDelayInRealTimeEvenWhilePaused()
        {
            Engine.Load("GameLevel1", () =>
            {
                var fade = new GameObject("Main Camera").AddComponent<FadeInOut>();
                fade.fadeOnAwake = true;
                fade.fadeAfterDelay = true;
                fade.fadeDelay = 2f;
            });
            // Scaled time is stopped, yet the fade still holds and then clears, so the delay and
            // the fade must run on unscaled time.
            Time.timeScale = 0f;
            var fadeInOut = GameObject.Find("Main Camera").GetComponent<FadeInOut>();
            // 1.9 s is just short of the 2 s delay; the next 1.2 s covers the rest of the delay
            // plus about a second of fading.
            Engine.Run(1.9f);
            Assert.Equal(1f, fadeInOut.alpha);
            Engine.Run(1.2f);
            Assert.Equal(0f, fadeInOut.alpha);
        }

        [Fact]
        public void MusicFadesInToItsVolumeAndOutWhenAButtonLeaves()
        {
            Engine.Load("MainMenu", MainMenuScene.Build);
            var music = GameObject.Find("AudioManager").GetComponent<AudioSource>();
            // The expected volume is about 0.25 at 2.5 s and 0.5 by 5.5 s, so the music rises
            // toward a volume of 0.5 over several seconds.
            Engine.Run(2.5f);
            Assert.InRange(music.volume, 0.2f, 0.3f);
            Engine.Run(3f);
            Assert.True(music.isPlaying);
            Assert.InRange(music.volume, 0.49f, 0.51f);

            // After the fade-out starts, the volume is partway down after 1 s and exactly 0 after
            // 3 s.
            GameObject.Find("AudioManager").GetComponent<FadeInMusic>().FadeOutClicked();
            Engine.Run(1f);
            Assert.InRange(music.volume, 0.01f, 0.45f);
            Engine.Run(2f);
            Assert.Equal(0f, music.volume);
        }
    }
}
