// The start: plays the engine's part for the first scenes (the splash and the main menu), and
// plays the menu as a player would, printing what shows.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Registers the main menu's builder, starts the Splash scene by hand and runs one frame so its
// scripts' Start methods run before the splash settings and active scene print. The menu is then
// driven through the Canvas scripts' handlers, with frames run after each so panel fades settle,
// and the visible panels, mixer value and saved prefs are printed. The Scenes entry must exist
// before Step, which uses it for any load the game requests.
Engine.Scenes["MainMenu"] = MainMenuScene.Build;
Engine.Load("Splash", () =>
{
    new GameObject("Splash", typeof(PlayMovie), typeof(LockTo60FPS), typeof(NeverDimScreen), typeof(ScreenOrientationPortrait));
});
Engine.Step();
Console.WriteLine($"splash: movie {Handheld.lastMovie}, {Application.targetFrameRate} fps, sleep {Screen.sleepTimeout}, {Screen.orientation}");
Console.WriteLine($"scene: {SceneManager.GetActiveScene().name}");

// Canvas is created only by MainMenuScene.Build, so these lookups need the Step above to have made
// MainMenu the active scene.
var buttons = GameObject.Find("Canvas").GetComponent<MenuButtons>();
var options = GameObject.Find("Canvas").GetComponent<Options>();
Show("intro", 1f);
buttons.PlayMenuClicked();
Show("Play", 1f);
buttons.MainMenuClicked();
Show("Main", 1f);
buttons.OptionsMenuClicked();
Show("Options", 1f);
// Slider has no change event here, so the handler is called by hand after the value is set.
GameObject.Find("VolumeMusicSlider").GetComponent<Slider>().value = -5f;
options.VolumeMusicChanged();
// If the handler set no value of this name on the mixer, GetFloat returns false and music prints
// 0.
MainMenuScene.Mixer.GetFloat("MixerMusicVolume", out float music);
Console.WriteLine($"music slider to -5: mixer MixerMusicVolume {music}");
options.SaveOptions();
Console.WriteLine($"saved: VolumeMusicOption {PlayerPrefs.GetFloat("VolumeMusicOption")}, VolumeSFXOption {PlayerPrefs.GetFloat("VolumeSFXOption")}, OtherVibrationOption {PlayerPrefs.GetInt("OtherVibrationOption")}");
buttons.MainMenuClicked();
Show("Main", 1f);
buttons.PlayMenuClicked();
Show("Play", 1f);
buttons.NewGameClicked();
// Runs 90 frames of 1/60 s so timed work started by NewGameClicked can complete before the prefs
// and scene are read.
Engine.Run(1.5f);
Console.WriteLine($"New Game: playerLives {PlayerPrefs.GetInt("playerLives")}, saveExists {PlayerPrefs.GetInt("saveExists")}, scene {SceneManager.GetActiveScene().name}");

static void Show(string step, float seconds)
{
    Engine.Run(seconds);
    string shown = "";
    foreach (string panel in MainMenuScene.Panels)
    {
        GameObject go = MainMenuScene.Panel(panel);
        // TransitionOut leaves a panel active, so the alpha test is what keeps a faded-out panel
        // off the list.
        if (go.activeSelf && go.GetComponent<CanvasGroup>().alpha > 0)
            shown += $" {panel} ({go.GetComponent<CanvasGroup>().alpha:F1})";
    }
    Console.WriteLine($"{step}: shows{shown}");
}

// The main menu's objects, by the names the scripts look up, with their inspector values.
public static class MainMenuScene
{
    public static readonly string[] Panels = { "MainMenu", "PlayMenu", "OptionsMenu", "ExitMenu", "CreditsMenu" };
    public static AudioMixer Mixer { get; private set; }
    /// <summary>
    /// Filled by Build and keyed by panel name; Panel throws KeyNotFoundException for a name Build
    /// has not added.
    /// </summary>
    static readonly System.Collections.Generic.Dictionary<string, GameObject> panels = new System.Collections.Generic.Dictionary<string, GameObject>();

    public static GameObject Panel(string name) => panels[name];

    public static void Build()
    {
        var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        var fade = camera.AddComponent<FadeInOut>();
        fade.fadeOutTexture = new Texture2D();
        fade.fadeOnAwake = true;

        new GameObject("GameManager", typeof(GameManagerMenu));

        var audioManager = new GameObject("AudioManager", typeof(AudioSource));
        var music = audioManager.AddComponent<FadeInMusic>();
        music.backgroundMusic = audioManager.GetComponent<AudioSource>();
        music.startAwake = true;

        var canvas = new GameObject("Canvas", typeof(AudioSource));
        Mixer = new AudioMixer { name = "MasterMixer" };
        canvas.AddComponent<Options>().masterMixer = Mixer;
        var menu = canvas.AddComponent<MenuButtons>();
        menu.buttonSFX = canvas.GetComponent<AudioSource>();
        foreach (string clip in new[] { "buttonClick", "buttonConfirm", "buttonBack" })
            menu.listOfSFX.Add(new AudioClip { name = clip });

        foreach (string name in Panels)
        {
            // Each panel needs a CanvasGroup, because the fader changes its alpha and Show reads
            // it.
            panels[name] = new GameObject(name, typeof(CanvasGroup));
            panels[name].transform.parent = canvas.transform;
        }
        new GameObject("ButtonContinue", typeof(Button)).transform.parent = panels["PlayMenu"].transform;
        new GameObject("VolumeMusicSlider", typeof(Slider)).transform.parent = panels["OptionsMenu"].transform;
        new GameObject("VolumeSFXSlider", typeof(Slider)).transform.parent = panels["OptionsMenu"].transform;
        new GameObject("ToggleVibration", typeof(Toggle)).transform.parent = panels["OptionsMenu"].transform;
    }
}
