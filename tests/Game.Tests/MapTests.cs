/*
 * Drives the map screen against a hand-built copy of its scene. Build creates every object the map
 * scripts look up by name and records each one in a static dictionary, so the helpers can reach
 * them. Each test seeds PlayerPrefs and loads MapScreen through Load. It then advances time, taps
 * planets through the main camera or calls button methods directly. Finally it checks positions,
 * path-bar fills, panel alpha and activity, texts, saved values and the next scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MapTests : EngineTest
    {
        /// <summary>
        /// Planet object names, in level order. Index i pairs with Scripts[i] and Stops[i], and
        /// with the i-th entry of the coordinate arrays in Build.
        /// </summary>
        static readonly string[] Planets = { "Planet1", "Planet2", "Planet3", "Planet4", "Planet5", "Planet6", "AsteroidField", "Boss" };
        static readonly Type[] Scripts = { typeof(Level1Planet), typeof(Level2Planet), typeof(Level3Planet), typeof(Level4Planet),
            typeof(Level5Planet), typeof(Level6Planet), typeof(Level7AsteroidField), typeof(Level8Boss) };
        /// <summary>
        /// Suffixes for the "Player…" and "Camera…" stop markers. The last entry is "BossLevel",
        /// not "Boss".
        /// </summary>
        static readonly string[] Stops = { "Planet1", "Planet2", "Planet3", "Planet4", "Planet5", "Planet6", "AsteroidField", "BossLevel" };
        /// <summary>
        /// The camera's zoomed-out position. Tests compare against it after zooming back out.
        /// </summary>
        static readonly Vector3 Overview = new Vector3(0, 0, -20);
        /// <summary>
        /// Static and shared by every test in this class. Build clears it first, so names from an
        /// earlier load do not linger.
        /// </summary>
        static readonly Dictionary<string, GameObject> scene = new Dictionary<string, GameObject>();

        /// <summary>
        /// Registers the new object under its name, replacing any earlier entry with that name. A
        /// parent has to be added before its children, because the lookup on the dictionary throws
        /// for unknown names.
        /// </summary>
        static GameObject Add(string name, string parent, params Type[] types)
        {
            var go = new GameObject(name, types);
            if (parent != null) go.transform.parent = scene[parent].transform;
            return scene[name] = go;
        }

        static T Get<T>(string name) where T : Component => scene[name].GetComponent<T>();
        static Vector3 Pos(string name) => scene[name].transform.position;
        static float Fill(int bar) => Get<Image>("path_bar" + bar).fillAmount;
        /// <summary>
        /// Each planet script is cast to Level1Planet when it is added, so this lookup works for
        /// all eight. A planet counts as open when that component is enabled.
        /// </summary>
        static string[] OpenPlanets() => Planets.Where(p => Get<Level1Planet>(p).enabled).ToArray();

        // The MapScreen scene's objects, by the names the scripts look up, with their inspector values.
        static void Build()
        {
            scene.Clear();
            Add("Main Camera", null, typeof(Camera), typeof(FadeInOut)).tag = "MainCamera";
            // The fade component is given a blank texture, so it has something to draw.
            Get<FadeInOut>("Main Camera").fadeOutTexture = new Texture2D();
            scene["Main Camera"].transform.position = Overview;
            Add("CameraOverview", null).transform.position = Overview;
            Add("GameManager", null, typeof(GameManagerMap), typeof(LevelSelect));
            Add("AudioManager", null, typeof(AudioSource), typeof(FadeInMusic));
            Get<FadeInMusic>("AudioManager").backgroundMusic = Get<AudioSource>("AudioManager");

            var buttons = Add("MenuCanvas", null, typeof(AudioSource), typeof(MapScreenButtons)).GetComponent<MapScreenButtons>();
            buttons.buttonSFX = Get<AudioSource>("MenuCanvas");
            foreach (string panel in new[] { "MainMenu", "LevelUI", "OptionsMenu", "PathCanvas", "RingCanvas", "StartInstructions" })
                Add(panel, "MenuCanvas", typeof(CanvasGroup));
            Add("LivesText", "MainMenu", typeof(Text));
            Add("ButtonBackOpt", "OptionsMenu", typeof(Button));
            foreach (string text in new[] { "StartTitleText", "StartDescriptionText", "StartDescriptionScore", "StartDescriptionSCategories" })
                Add(text, "StartInstructions", typeof(Text));
            Add("CurrencySymbol", "StartInstructions", typeof(Image));
            // Eleven path bars, numbered 0 to 10, matching the Enumerable.Range(0, 11) check on
            // fills.
            for (int i = 0; i <= 10; i++) Add("path_bar" + i, "PathCanvas", typeof(Image));
            foreach (string text in new[] { "PlanetName", "PlanetType", "PlanetDifficulty", "PlanetDescription" })
                Add(text, "LevelUI", typeof(Text));
            var back = Add("ButtonBackZoom", "LevelUI", typeof(Button), typeof(LevelBackButton)).GetComponent<LevelBackButton>();
            var play = Add("ButtonPlayLevel", "LevelUI", typeof(Button), typeof(LevelPlayButton)).GetComponent<LevelPlayButton>();
            back.buttonSFX = play.buttonSFX = buttons.buttonSFX;
            // The same five clips fill the sound list of the menu, back and play buttons.
            for (int i = 0; i < 5; i++)
            {
                var clip = new AudioClip();
                buttons.listOfSFX.Add(clip);
                back.listOfSFX.Add(clip);
                play.listOfSFX.Add(clip);
            }
            // Both zoom buttons start disabled. The play button only becomes interactable once the
            // camera has zoomed in on a planet.
            Get<Button>("ButtonBackZoom").interactable = Get<Button>("ButtonPlayLevel").interactable = false;

            Add("PlayerShip", null);
            Add("PlayerStart", null).transform.position = new Vector3(0, -11, 0);
            Add("Levels", null, typeof(ResetVariables));
            // Planet layout from the bottom up: Planet1 at (0, -8) sits just above PlayerStart at
            // (0, -11), and the boss at (0, 9) is at the top.
            float[] x = { 0, -4, 4, -5, 0, 5, 0, 0 }, y = { -8, -4, -4, 1, 1, 1, 5, 9 };
            for (int i = 0; i < 8; i++)
            {
                var at = new Vector3(x[i], y[i], 0);
                var planet = (Level1Planet)Add(Planets[i], "Levels", typeof(SphereCollider)).AddComponent(Scripts[i]);
                planet.transform.position = at;
                // Planets start disabled. OpenPlanets reports only those the map scripts enable.
                planet.enabled = false;
                planet.planetName = Get<Text>("PlanetName");
                planet.planetType = Get<Text>("PlanetType");
                planet.planetDifficulty = Get<Text>("PlanetDifficulty");
                planet.planetDescription = Get<Text>("PlanetDescription");
                // Each ship stop is one unit right of its planet, and each camera stop is three
                // units in front of it along z.
                Add("Player" + Stops[i], null).transform.position = at + new Vector3(1, 0, 0);
                Add("Camera" + Stops[i], null).transform.position = at + new Vector3(0, 0, -3);
            }

            var progress = Add("Background", null, typeof(SpriteRenderer), typeof(PlanetProgress)).GetComponent<PlanetProgress>();
            progress.background = Get<SpriteRenderer>("Background");
            // Both asteroid particle fields point at one shared system.
            progress.particleAsteroid1 = progress.particleAsteroid2 = Add("Asteroids", null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            progress.listOfPos.Add(Add("BackdropPos1", null).transform);
            progress.listOfPos.Add(Add("BackdropPos2", null).transform);
            // Eight backdrop prefabs and eight sprites are named "Backdrop1" to "Backdrop8". The
            // first test reads the sprite name back to see which one was chosen.
            for (int i = 1; i <= 8; i++)
            {
                progress.listOfPlanets.Add(Engine.Prefab("Backdrop" + i));
                progress.listOfBGs.Add(new Sprite { name = "Backdrop" + i });
            }
        }

        // A mouse press over the planet, through the camera.
        static void Tap(string planet)
        {
            // The viewport point runs from 0 to 1, so it is scaled by the screen size to get the
            // pixel position a mouse press uses.
            Vector3 v = Camera.main.WorldToViewportPoint(Pos(planet));
            Input.Click(new Vector3(v.x * Screen.width, v.y * Screen.height, 0));
            // One step lets the map scripts see the click.
            Engine.Step();
        }

        /// <summary>
        /// continuingGame defaults to 1, a return to the map. Passing 0 makes it an arrival after a
        /// finished level.
        /// </summary>
        static void Load(int currentLevel, int continuingGame = 1)
        {
            PlayerPrefs.SetInt("currentLevel", currentLevel);
            PlayerPrefs.SetInt("continuingGame", continuingGame);
            Engine.Load("MapScreen", Build);
        }

        [Fact]
        public void ArrivalAfterLevel1ShowsTheResultPaysCurrencyAndHoldsTimeUntilAccept()
        {
            PlayerPrefs.SetInt("GameLevel1Score", 1500);
            // 125 seconds is shown as "02:05" in the result text below.
            PlayerPrefs.SetFloat("GameLevel1CompletionTime", 125f);
            PlayerPrefs.SetInt("upgradeCurrency", 10);
            PlayerPrefs.SetInt("playerLives", 2);
            Load(1, continuingGame: 0);
            Engine.Run(0.5f);
            Assert.Equal("Level 1 complete!", Get<Text>("StartTitleText").text);
            int earned = PlayerPrefs.GetInt("upgradeCurrency") - 10;
            // 1500 / 75 = 20, so the currency paid for a 1500 score must fall between 20 and 44.
            Assert.InRange(earned, 1500 / 75, 1500 / 75 + 24);
            Assert.Equal("1500\n02:05\n\n\n" + earned, Get<Text>("StartDescriptionScore").text);
            Assert.Equal("Lives: 2", Get<Text>("LivesText").text);
            Assert.Equal("Backdrop1", Get<SpriteRenderer>("Background").sprite.name);
            // After the arrival, time is frozen at scale 0 while the result panel waits, and path
            // bar 1 is still empty.
            Engine.Run(2f);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(0f, Fill(1));

            // Accepting hides the result panel, brings the main panel back and lets path bar 1
            // fill in.
            Get<MapScreenButtons>("MenuCanvas").TutorialAcceptClicked();
            Engine.Run(2.5f);
            Assert.False(scene["StartInstructions"].activeSelf);
            Assert.Equal(1f, Get<CanvasGroup>("MainMenu").alpha);
            Assert.Equal(1f, Fill(1));

            Get<MapScreenButtons>("MenuCanvas").FadeInOptionsClicked();
            Engine.Run(1f);
            Assert.Equal(1f, Get<CanvasGroup>("OptionsMenu").alpha);
            Assert.False(scene["MainMenu"].activeSelf);
            Get<MapScreenButtons>("MenuCanvas").BackClickedMainMenu();
            // Going back from the options leads out to the main-menu loading screen within 1.1 s.
            Engine.Run(1.1f);
            Assert.Equal("LoadingScreenMainMenu", SceneManager.GetActiveScene().name);
            // Vibration was never switched on in Options.
            Assert.Equal(0, Handheld.vibrations);
        }

        [Fact]
        public void ProgressToLevel3AlongPath2DrawsThatRouteAndOpensOnlyItsNextPlanets()
        {
            // After arriving at level 3, the ship must end at Planet3's stop and selectedPath1
            // must record route 2.
            Load(3);
            Engine.Run(4f);
            Assert.Equal(Pos("PlayerPlanet3"), Pos("PlayerShip"));
            Assert.Equal(2, PlayerPrefs.GetInt("selectedPath1"));
            // Only bars 1, 2, 5 and 6 are drawn for this route.
            Assert.Equal(new float[] { 0, 1, 1, 0, 0, 1, 1, 0, 0, 0, 0 }, Enumerable.Range(0, 11).Select(Fill));
            Assert.Equal(new[] { "Planet5", "Planet6" }, OpenPlanets());
        }

        [Fact]
        public void TapFliesToAReachablePlanetZoomsInBackZoomsOutAndPlayLoadsTheLevel()
        {
            // With vibration on, the tap that flies to a planet must register at least one
            // vibration.
            PlayerPrefs.SetInt("OtherVibrationOption", 1);
            Load(1);
            Engine.Run(1f);
            Tap("Planet2");
            Engine.Run(3f);
            // The ship and camera approach their stops, so positions are compared within 0.03
            // rather than exactly.
            Assert.True(Vector3.Distance(Pos("PlayerPlanet2"), Pos("PlayerShip")) < 0.03f);
            Assert.True(Vector3.Distance(Pos("CameraPlanet2"), Pos("Main Camera")) < 0.03f);
            Assert.Equal("Bellatan", Get<Text>("PlanetName").text);
            Assert.Equal(1f, Get<CanvasGroup>("LevelUI").alpha);
            Assert.True(Get<Button>("ButtonPlayLevel").interactable);
            Assert.True(Handheld.vibrations > 0);

            // Back zooms the camera out to Overview, hides the planet panel and shows the main
            // panel again.
            Get<LevelBackButton>("ButtonBackZoom").ButtonBackPressed();
            Engine.Run(3f);
            Assert.True(Vector3.Distance(Overview, Pos("Main Camera")) < 0.03f);
            Assert.False(scene["LevelUI"].activeSelf);
            Assert.Equal(1f, Get<CanvasGroup>("MainMenu").alpha);

            // A second visit to the same planet must make the play button usable again.
            Tap("Planet2");
            Engine.Run(3f);
            Assert.True(Get<Button>("ButtonPlayLevel").interactable);
            Get<LevelPlayButton>("ButtonPlayLevel").PlayButtonPressed();
            Engine.Run(1f);
            // Play stores the tapped planet's level number as selectedLevel and opens the level
            // loading screen.
            Assert.Equal(2, PlayerPrefs.GetInt("selectedLevel"));
            Assert.Equal("LoadingScreenGameLevel", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TapOnAnUnreachablePlanetOrBehindTheOptionsDoesNothing()
        {
            Load(1);
            Engine.Run(1f);
            // Planet4 cannot be reached from Planet1, so this tap is ignored.
            Tap("Planet4");
            Engine.Run(3f);
            Get<MapScreenButtons>("MenuCanvas").FadeInOptionsClicked();
            Engine.Run(1f);
            // With the options panel shown, the tap on Planet2 is ignored as well.
            Tap("Planet2");
            Engine.Run(3f);
            Assert.Equal(Pos("PlayerPlanet1"), Pos("PlayerShip"));
            Assert.Equal(Overview, Pos("Main Camera"));
            // The name text stays empty because no planet was ever zoomed in on.
            Assert.Equal("", Get<Text>("PlanetName").text);
        }

        [Fact]
        public void LeavingTheOptionsWhileTheyFadeInBringsTheMenuBackInteractable()
        {
            Load(1);
            Engine.Run(1f);
            Get<MapScreenButtons>("MenuCanvas").FadeInOptionsClicked();
            // 0.2 s is partway through the options fade-in. Going back here must still leave the
            // main panel fully shown and interactable.
            Engine.Run(0.2f);
            Get<MapScreenButtons>("MenuCanvas").FadeInMenuClicked();
            Engine.Run(1f);
            Assert.False(scene["OptionsMenu"].activeSelf);
            Assert.Equal(1f, Get<CanvasGroup>("MainMenu").alpha);
            Assert.True(Get<CanvasGroup>("MainMenu").interactable);
        }

        [Fact]
        public void NewGameClearsTheSavedProgressAndDrawsTheFirstPathFromTheStart()
        {
            // newGame with a stale selectedLevel and currentLevel 5 checks that all three values
            // are reset.
            PlayerPrefs.SetInt("newGame", 1);
            PlayerPrefs.SetInt("selectedLevel", 5);
            Load(5, continuingGame: 0);
            // A single step is enough for the reset. Bar 0 is still empty at that point.
            Engine.Step();
            Assert.Equal(0, PlayerPrefs.GetInt("currentLevel"));
            Assert.Equal(0, PlayerPrefs.GetInt("selectedLevel"));
            Assert.Equal(0, PlayerPrefs.GetInt("newGame"));
            Assert.Equal(0f, Fill(0));
            // After 3 s the ship sits at PlayerStart, bar 0 is drawn, and only Planet1 is open.
            Engine.Run(3f);
            Assert.Equal(Pos("PlayerStart"), Pos("PlayerShip"));
            Assert.Equal(1f, Fill(0));
            Assert.Equal(new[] { "Planet1" }, OpenPlanets());
        }
    }
}
