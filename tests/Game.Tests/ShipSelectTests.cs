/*
 * Builds the ship selection scene from code and checks the store, buttons, lights, ship rotation
 * and SetSelectedShip against PlayerPrefs. ShipSelectionScene.Build creates objects under the
 * names the scripts look up and fills their inspector lists. BuildModel creates the Ship and
 * Turret and refills the shared Meshes, Textures and Skins lists, which tests compare by reference
 * with Assert.Same. Store, Buttons and Lights are static and reassigned on each Build, so they
 * refer to the scene built last. Each test seeds PlayerPrefs, loads, steps so start-up runs, then
 * calls handlers and checks texts, materials, saved keys and the active scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The ShipSelection scene's objects, by the names the scripts look up, with their inspector values.
    static class ShipSelectionScene
    {
        /// <summary>
        /// These are set only by Build. After a load with a different builder they still refer to
        /// the objects of the last Build.
        /// </summary>
        public static ShipSelectStore Store;
        public static ShipSelectButtons Buttons;
        public static TurnOnTheLights Lights;
        /// <summary>
        /// BuildModel gives each list five entries named 1 to 5, so list index i holds entry i+1.
        /// For example, Meshes[1] is turret2, which the store gives ship 2.
        /// </summary>
        public static readonly List<Mesh> Meshes = new List<Mesh>();
        public static readonly List<Texture> Textures = new List<Texture>();
        public static readonly List<Material> Skins = new List<Material>();

        public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

        static GameObject Child(string name, GameObject parent, params System.Type[] types)
        {
            var go = new GameObject(name, types);
            go.transform.parent = parent.transform;
            return go;
        }

        // Ship and Turret, as both the store and SetSelectedShip find them; fills the shared asset lists.
        public static void BuildModel()
        {
            // The lists are cleared first because they are static and every load calls BuildModel
            // again. This keeps them at five entries and makes the references match the current
            // scene.
            Meshes.Clear();
            Textures.Clear();
            Skins.Clear();
            for (int i = 1; i <= 5; i++)
            {
                Meshes.Add(new Mesh { name = "turret" + i });
                Textures.Add(new Texture2D { name = "texture" + i });
                Skins.Add(new Material { name = "skin" + i });
            }
            var ship = new GameObject("Ship", typeof(MeshRenderer), typeof(BoxCollider));
            // The ship has one material slot, which holds the skin. The turret has three, and the
            // tests read textures in turret slots 1 and 2.
            ship.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material() };
            var turret = Child("Turret", ship, typeof(MeshFilter), typeof(MeshRenderer));
            turret.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material(), new Material(), new Material() };
        }

        public static void Build()
        {
            var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
            camera.transform.position = new Vector3(0, 0, -10);
            var fade = camera.AddComponent<FadeInOut>();
            fade.fadeOutTexture = new Texture2D();
            fade.fadeOnAwake = true;

            new GameObject("GameManager", typeof(GameManagerShipSelect));

            var audioManager = new GameObject("AudioManager", typeof(AudioSource));
            var music = audioManager.AddComponent<FadeInMusic>();
            music.backgroundMusic = Child("Music", audioManager, typeof(AudioSource)).GetComponent<AudioSource>();
            music.startAwake = true;

            BuildModel();
            GameObject.Find("Ship").AddComponent<RotateShipControls>();

            var canvas = new GameObject("UICanvas", typeof(AudioSource));
            Buttons = canvas.AddComponent<ShipSelectButtons>();
            Buttons.buttonSFX = canvas.GetComponent<AudioSource>();
            // Named clips let tests tell from buttonSFX.clip which sound the last button played.
            foreach (string clip in new[] { "click", "confirm", "back", "skin", "buy" })
                Buttons.listOfSFX.Add(new AudioClip { name = clip });
            Store = canvas.AddComponent<ShipSelectStore>();
            // Five skin prices, with the first free. Skin 3 costs 150 and skin 5 costs 250, and
            // the purchase tests rely on both.
            Store.skinPrice.AddRange(new[] { 0, 100, 150, 200, 250 });
            Store.shipMesh.AddRange(Meshes);
            Store.listOfMatTextures.AddRange(Textures);
            Store.shipMaterial.AddRange(Skins);
            foreach (string name in new[] { "CurrencyText", "ShipName", "ShipDescription", "WeaponName", "WeaponDescription" })
                Child(name, canvas, typeof(Text));
            foreach (string name in new[] { "ButtonPlayLevel", "ButtonBack", "ButtonBuySkin" })
                Child(name, canvas, typeof(Button));
            // Every skin button gets an UnlockText child, but only skins 2 to 5 get a
            // CurrencySymbol. So currencySymbolList[k] belongs to skin k+2, and unlockTextList[k]
            // to skin k+1.
            for (int i = 1; i <= 5; i++)
            {
                var skin = Child("ButtonSkin" + i, canvas, typeof(Button), typeof(Image));
                Store.unlockSkinButtons.Add(skin.GetComponent<Button>());
                Store.unlockTextList.Add(Child("UnlockText", skin, typeof(Text)).GetComponent<Text>());
                if (i > 1)
                    Store.currencySymbolList.Add(Child("CurrencySymbol", skin, typeof(Image)).GetComponent<Image>());
            }

            var lights = new GameObject("Lights");
            Lights = lights.AddComponent<TurnOnTheLights>();
            // 22 lights, two light meshes, the off and on materials and two switch-on sounds, as
            // the lights test reads them.
            for (int i = 0; i < 22; i++)
                Lights.listOfLights.Add(Child("Light" + i, lights, typeof(Light)).GetComponent<Light>());
            for (int i = 0; i < 2; i++)
                Lights.listOfLightM.Add(Child("LightMesh" + i, lights, typeof(MeshRenderer)).GetComponent<MeshRenderer>());
            Lights.listOfMaterials.AddRange(new[] { new Material { name = "off" }, new Material { name = "on" } });
            Lights.listOfSFX.AddRange(new[] { new AudioClip { name = "lightOn1" }, new AudioClip { name = "lightOn2" } });
        }
    }

    public class ShipSelectTests : EngineTest
    {
        static string Text(string name) => ShipSelectionScene.Find<Text>(name).text;
        static bool BuyEnabled => ShipSelectionScene.Find<Button>("ButtonBuySkin").interactable;
        static Material ShipSkin => ShipSelectionScene.Find<Renderer>("Ship").sharedMaterials[0];
        static Transform Ship => GameObject.Find("Ship").transform;
        /// <summary>
        /// Yaw in degrees about y, from the ship's forward vector, measured from +z toward +x.
        /// Atan2 keeps it within -180 to 180.
        /// </summary>
        static float ShipYaw => Mathf.Atan2(Ship.forward.x, Ship.forward.z) * Mathf.Rad2Deg;

        static void LoadShipSelection()
        {
            Engine.Load("ShipSelection", ShipSelectionScene.Build);
            Engine.Step();
        }

        [Fact]
        public void PickShip2BuySkin3AndPlaySavesTheChoiceAndOpensTheMap()
        {
            // With 300 currency, buying skin 3 at 150 leaves 150.
            PlayerPrefs.SetInt("upgradeCurrency", 300);
            PlayerPrefs.SetInt("OtherVibrationOption", 1);
            LoadShipSelection();
            ShipSelectStore store = ShipSelectionScene.Store;
            Assert.Equal("300", Text("CurrencyText"));

            store.Ship2Pressed();
            Assert.Equal("PROTOTECH BEAM", Text("ShipName"));
            Assert.Equal("LASER BEAM", Text("WeaponName"));
            Renderer turret = ShipSelectionScene.Find<Renderer>("Turret");
            // Ship 2's turret uses Meshes[1] and shows Textures[3] in turret material slot 2.
            Assert.Same(ShipSelectionScene.Meshes[1], ShipSelectionScene.Find<MeshFilter>("Turret").mesh);
            Assert.Same(ShipSelectionScene.Textures[3], turret.materials[2].mainTexture);

            store.Skin3Pressed();
            Assert.Same(ShipSelectionScene.Skins[2], ShipSkin);
            // The chosen skin button is at full alpha and the others at 0.5. Buy is enabled
            // because skin 3 is not owned yet.
            Assert.Equal(1f, store.unlockSkinButtons[2].GetComponent<Image>().color.a);
            Assert.Equal(0.5f, store.unlockSkinButtons[0].GetComponent<Image>().color.a);
            Assert.True(BuyEnabled);

            store.UnlockSkinPressed();
            Assert.Equal("150", Text("CurrencyText"));
            Assert.Equal("UNLOCKED", store.unlockTextList[2].text);
            Assert.False(store.currencySymbolList[1].enabled);
            Assert.False(BuyEnabled);
            // A purchase disables buy, marks the skin UNLOCKED, hides its currency symbol (index 1
            // for skin 3) and plays the buy clip.
            Assert.Equal("buy", ShipSelectionScene.Buttons.buttonSFX.clip.name);

            // Play disables itself and vibrates once with the option on. After 1.1 s the choice is
            // saved and the map loading scene is active.
            ShipSelectionScene.Buttons.PlayButtonPressed();
            Assert.False(ShipSelectionScene.Find<Button>("ButtonPlayLevel").interactable);
            Assert.Equal(1, Handheld.vibrations);
            Engine.Run(1.1f);
            Assert.Equal(2, PlayerPrefs.GetInt("shipSelected"));
            Assert.Equal(3, PlayerPrefs.GetInt("skinSelected"));
            Assert.Equal(1, PlayerPrefs.GetInt("skin3Unlocked"));
            Assert.Equal(150, PlayerPrefs.GetInt("upgradeCurrency"));
            Assert.Equal("LoadingScreenMap", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TooLittleCurrencyBuysNothingAndBackKeepsTheLastOwnedSkin()
        {
            PlayerPrefs.SetInt("upgradeCurrency", 200);
            LoadShipSelection();
            ShipSelectStore store = ShipSelectionScene.Store;
            // No saved ship or skin: the first of each.
            Assert.Equal("PROTOTECH CRUISER", Text("ShipName"));
            Assert.Same(ShipSelectionScene.Skins[0], ShipSkin);
            // With 200 against skin 5's price of 250 the purchase fails. The back clip plays, the
            // currency is unchanged, its symbol stays shown and buy stays enabled.
            Assert.False(BuyEnabled);

            store.Skin5Pressed();
            store.UnlockSkinPressed();
            Assert.Equal("back", ShipSelectionScene.Buttons.buttonSFX.clip.name);
            Assert.Equal("200", Text("CurrencyText"));
            Assert.True(store.currencySymbolList[3].enabled);
            Assert.NotEqual("UNLOCKED", store.unlockTextList[4].text);
            Assert.True(BuyEnabled);

            // Back, after an unbought skin was picked, saves skin 1, the last owned one, and
            // writes no skin5Unlocked key. No vibration is counted, and the main menu loading
            // scene becomes active.
            ShipSelectionScene.Buttons.BackClickedMainMenu();
            Engine.Run(1.1f);
            Assert.Equal(0, Handheld.vibrations);
            Assert.Equal(1, PlayerPrefs.GetInt("shipSelected"));
            Assert.Equal(1, PlayerPrefs.GetInt("skinSelected"));
            Assert.False(PlayerPrefs.HasKey("skin5Unlocked"));
            Assert.Equal(200, PlayerPrefs.GetInt("upgradeCurrency"));
            Assert.Equal("LoadingScreenMainMenu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void SavedShipSkinAndUnlocksAreShownAgain()
        {
            PlayerPrefs.SetInt("upgradeCurrency", 500);
            PlayerPrefs.SetInt("shipSelected", 4);
            PlayerPrefs.SetInt("skinSelected", 2);
            PlayerPrefs.SetInt("skin2Unlocked", 1);
            PlayerPrefs.SetInt("skin4Unlocked", 1);
            LoadShipSelection();
            ShipSelectStore store = ShipSelectionScene.Store;

            Assert.Equal("500", Text("CurrencyText"));
            Assert.Equal("PROTOTECH FREEZE", Text("ShipName"));
            Assert.Same(ShipSelectionScene.Meshes[3], ShipSelectionScene.Find<MeshFilter>("Turret").mesh);
            Assert.Same(ShipSelectionScene.Skins[1], ShipSkin);
            Assert.False(BuyEnabled);
            // The symbols cover skins 2 to 5. Owned skins 2 and 4 have theirs hidden at entries 0
            // and 2, while unowned skins 3 and 5 show them.
            Assert.Equal(new[] { false, true, false, true }, store.currencySymbolList.ConvertAll(i => i.enabled));
            Assert.Equal("UNLOCKED", store.unlockTextList[3].text);

            // An owned skin is selected at once; Play keeps ship 4 and skin 4.
            store.Skin4Pressed();
            Assert.False(BuyEnabled);
            ShipSelectionScene.Buttons.PlayButtonPressed();
            Assert.Equal(4, PlayerPrefs.GetInt("shipSelected"));
            Assert.Equal(4, PlayerPrefs.GetInt("skinSelected"));
        }

        [Fact]
        public void LightsComeOnAt2AndAHalfAnd5Seconds()
        {
            LoadShipSelection();
            TurnOnTheLights lights = ShipSelectionScene.Lights;
            AudioSource sfx = ShipSelectionScene.Find<AudioSource>("AudioManager");
            Assert.Equal(0f, lights.listOfLights[0].intensity);
            Assert.Equal("off", lights.listOfLightM[1].sharedMaterials[0].name);

            // The lights start dark with the off material. At 2.5 s light 0 is at 0.38 with the
            // first sound while light 21 stays off. At 5 s lights 1 and 21 are at 0.42, the mesh
            // has the on material and the second sound is playing.
            Engine.Run(2.5f);
            Assert.Equal(0.38f, lights.listOfLights[0].intensity);
            Assert.Equal(0f, lights.listOfLights[21].intensity);
            Assert.Equal("lightOn1", sfx.clip.name);
            Assert.True(sfx.isPlaying);

            Engine.Run(2.5f);
            Assert.Equal(0.42f, lights.listOfLights[1].intensity);
            Assert.Equal(0.42f, lights.listOfLights[21].intensity);
            Assert.Equal("on", lights.listOfLightM[1].sharedMaterials[0].name);
            Assert.Equal("lightOn2", sfx.clip.name);
        }

        [Fact]
        public void DragOnTheShipTurnsItAndItSpinsAgainAfter5SecondsUntouched()
        {
            LoadShipSelection();
            // The same 30-unit horizontal touch drag is held throughout. Only the mouse position
            // decides whether it lands on the ship.
            Input.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(30, 0) });

            // A drag off the ship does not turn it: it spins by itself, 10 degrees a second.
            Input.mousePosition = new Vector3(10, 10, 0);
            Engine.Run(1f);
            float yaw = ShipYaw;
            Assert.InRange(yaw, 9f, 11f);

            // At the screen centre, where the ship is, one step of the drag turns it by -30
            // degrees and stops its own spin.
            Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            Engine.Step();
            Assert.Equal(yaw - 30f, ShipYaw, 2);

            // With no touches the ship holds still for 4.9 s. It then spins about 10 degrees a
            // second again, giving 8 to 10 degrees after one more second.
            Input.SetTouches();
            Engine.Run(4.9f);
            Assert.Equal(yaw - 30f, ShipYaw, 2);
            Engine.Run(1f);
            Assert.InRange(ShipYaw, yaw - 30f + 8f, yaw - 30f + 10f);
        }

        [Fact]
        public void RotateTheObjectSpinsOnlyOnItsChosenAxes()
        {
            Engine.Load("ShipSelection", () =>
            {
                var planet = new GameObject("Planet").AddComponent<RotateTheObject>();
                planet.axisY = true;
                planet.axisZ = false;
                planet.rotationSpeedY = 10f;
            });
            Engine.Run(3f);
            Transform planetTransform = GameObject.Find("Planet").transform;
            // After 3 s at 10 degrees a second about Y, forward has turned 30 degrees. Up is
            // unchanged, so the other axes added no tilt.
            Assert.True((planetTransform.forward - Quaternion.Euler(0, 30, 0) * Vector3.forward).magnitude < 0.01f);
            Assert.True((planetTransform.up - Vector3.up).magnitude < 1e-3f);
        }

        [Fact]
        public void SetSelectedShipPutsTheSavedShipAndSkinOnTheModelOrTheFirstWithoutASave()
        {
            // The same builder is loaded twice. Without saves, ship 1 and skin 1 (index 0) are
            // applied. With ship 3 and skin 5 saved, Meshes[2], Textures[2] in turret slot 1 and
            // Skins[4] are applied.
            System.Action build = () =>
            {
                ShipSelectionScene.BuildModel();
                var set = new GameObject("GameManager").AddComponent<SetSelectedShip>();
                set.shipMesh.AddRange(ShipSelectionScene.Meshes);
                set.listOfMatTextures.AddRange(ShipSelectionScene.Textures);
                set.shipMaterial.AddRange(ShipSelectionScene.Skins);
            };
            Engine.Load("GameLevel1", build);
            Engine.Step();
            Assert.Same(ShipSelectionScene.Meshes[0], ShipSelectionScene.Find<MeshFilter>("Turret").mesh);
            Assert.Same(ShipSelectionScene.Skins[0], ShipSkin);

            PlayerPrefs.SetInt("shipSelected", 3);
            PlayerPrefs.SetInt("skinSelected", 5);
            Engine.Load("GameLevel1", build);
            Engine.Step();
            Renderer turret = ShipSelectionScene.Find<Renderer>("Turret");
            Assert.Same(ShipSelectionScene.Meshes[2], ShipSelectionScene.Find<MeshFilter>("Turret").mesh);
            Assert.Same(ShipSelectionScene.Textures[2], turret.materials[1].mainTexture);
            Assert.Same(ShipSelectionScene.Skins[4], ShipSkin);
        }
    }
}
