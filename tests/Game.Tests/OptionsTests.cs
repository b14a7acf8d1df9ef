/*
 * Drives the main-menu options panel, and a level's Options component, through the engine test
 * harness. The tests check that slider and toggle changes reach the audio mixer and the game
 * manager, that saved values come back on the next load, and what a first run writes to
 * PlayerPrefs. Each test loads a scene by name with a builder and advances the engine with Run or
 * Step so start-up code executes. It then calls the menu and Options handlers directly, as the UI
 * events would. The helpers find controls by child name under the OptionsMenu panel, so they
 * depend on the names MainMenuScene.Build gives them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class OptionsTests : EngineTest
    {
        // The options panel's controls, shown or hidden.
        static T Control<T>(string name) => MainMenuScene.Panel("OptionsMenu").transform.Find(name).GetComponent<T>();
        static Slider Slider(string name) => Control<Slider>(name);
        /// <summary>
        /// Reads an exposed mixer parameter and returns NaN when GetFloat reports the name as
        /// missing. NaN equals no number, so a missing parameter fails the assertion instead of
        /// passing as a default zero.
        /// </summary>
        static float Mixer(string name) => MainMenuScene.Mixer.GetFloat(name, out float value) ? value : float.NaN;

        [Fact]
        public void ChangedOptionsReachTheMixerAndManagerAndAreReadBackNextTime()
        {
            PlayerPrefs.SetInt("OtherVibrationOption", 1);
            Engine.Load("MainMenu", MainMenuScene.Build);
            Engine.Run(1f);
            var menu = GameObject.Find("Canvas").GetComponent<MenuButtons>();
            var options = GameObject.Find("Canvas").GetComponent<Options>();
            var manager = GameObject.Find("GameManager").GetComponent<GameManagerMenu>();
            Assert.True(manager.vibrationEnabled);
            // Runs a second after opening the panel so the opening has finished before its
            // controls are set.
            menu.OptionsMenuClicked();
            Engine.Run(1f);

            // Each control change is followed by the matching Options handler call, since the test
            // calls the handlers as the UI's events would.
            Slider("VolumeMusicSlider").value = -5f;
            options.VolumeMusicChanged();
            Slider("VolumeSFXSlider").value = 4f;
            options.VolumeSFXChanged();
            Control<Toggle>("ToggleVibration").isOn = false;
            options.ToggleVibration();
            // Values inside the slider range pass to the mixer unchanged: -5 in gives -5 out, and
            // 4 gives 4.
            Assert.Equal(-5f, Mixer("MixerMusicVolume"));
            Assert.Equal(4f, Mixer("MixerSFXVolume"));
            Assert.False(manager.vibrationEnabled);
            // SaveOptions writes the values before the menu is left, and the reload below expects
            // to read them back.
            options.SaveOptions();
            menu.MainMenuClicked();

            // The next visit shows what was saved, and the buttons no longer vibrate.
            Engine.Load("MainMenu", MainMenuScene.Build);
            Engine.Run(1f);
            menu = GameObject.Find("Canvas").GetComponent<MenuButtons>();
            menu.OptionsMenuClicked();
            Engine.Run(1f);
            Assert.Equal(-5f, Slider("VolumeMusicSlider").value);
            Assert.Equal(4f, Slider("VolumeSFXSlider").value);
            Assert.False(Control<Toggle>("ToggleVibration").isOn);
            // Handheld.vibrations is compared before and after Play, so an unchanged count shows
            // the saved off setting reached the menu buttons.
            int vibrations = Handheld.vibrations;
            menu.PlayMenuClicked();
            Assert.Equal(vibrations, Handheld.vibrations);
        }

        [Fact]
        public void FirstRunShowsAndSavesTheDefaults()
        {
            Engine.Load("MainMenu", MainMenuScene.Build);
            // One Step is enough for start-up to fill the controls and write the defaults: music
            // 1.5, SFX -2 and vibration on, stored as 1.
            Engine.Step();
            Assert.Equal(1.5f, Slider("VolumeMusicSlider").value);
            Assert.Equal(-2f, Slider("VolumeSFXSlider").value);
            Assert.True(Control<Toggle>("ToggleVibration").isOn);
            Assert.Equal(1.5f, PlayerPrefs.GetFloat("VolumeMusicOption"));
            Assert.Equal(-2f, PlayerPrefs.GetFloat("VolumeSFXOption"));
            Assert.Equal(1, PlayerPrefs.GetInt("OtherVibrationOption"));
        }

        [Fact]
        public void SlidersAtTheirBottomSilenceTheMixer()
        {
            Engine.Load("MainMenu", MainMenuScene.Build);
            Engine.Step();
            var options = GameObject.Find("Canvas").GetComponent<Options>();
            // -20 is the bottom of both sliders here, and the mixer is expected to receive -100
            // rather than -20.
            Slider("VolumeMusicSlider").value = -20f;
            options.VolumeMusicChanged();
            Slider("VolumeSFXSlider").value = -20f;
            options.VolumeSFXChanged();
            Assert.Equal(-100f, Mixer("MixerMusicVolume"));
            Assert.Equal(-100f, Mixer("MixerSFXVolume"));
        }

        [Fact]
        public void InALevelTheToggleSwitchesTheLevelManagersVibration()
        {
            PlayerPrefs.SetInt("OtherVibrationOption", 1);
            // The bare level scene holds only a GameManager, two sliders, a toggle and the Options
            // object. Options is expected to switch the level GameManager's flag, where the menu
            // test used GameManagerMenu.
            Engine.Load("GameLevel1", () =>
            {
                new GameObject("GameManager", typeof(GameManager));
                new GameObject("VolumeMusicSlider", typeof(Slider));
                new GameObject("VolumeSFXSlider", typeof(Slider));
                new GameObject("ToggleVibration", typeof(Toggle));
                new GameObject("OptionsMenu", typeof(Options));
            });
            Engine.Step();
            var options = GameObject.Find("OptionsMenu").GetComponent<Options>();
            var manager = GameObject.Find("GameManager").GetComponent<GameManager>();
            Assert.True(manager.vibrationEnabled);
            // ToggleVibration is called without changing any Toggle, so each call is expected to
            // flip the flag: on, then off, then on.
            options.ToggleVibration();
            Assert.False(manager.vibrationEnabled);
            options.ToggleVibration();
            Assert.True(manager.vibrationEnabled);
        }
    }
}
