/*
 * Plays the whole tutorial level with simulated stick input and checks each board in turn. Build
 * turns a level scene into the tutorial by adding a hidden board, fading music, a manager and an
 * active weapon boost. The helpers steer the ship and aim by calling the joysticks' OnDrag and
 * OnPointerUp, and they advance time in fixed steps. The main test reads the board's title and
 * alpha to find out which step is showing. It also checks that each board waits for its action and
 * that the last board leads back to the menu's loading screen. The second test checks that being
 * hit with an empty shield does not end the tutorial.
 */
using System;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests : EngineTest
    {
        // GameLevelTutorial: a level scene with the tutorial's board, its music, its manager and the
        // weapon boost out. The ship's collider is a trigger, so it meets the enemies it flies into.
        static void Build()
        {
            LevelScene.Build();
            LevelScene.Player.GetComponent<BoxCollider>().isTrigger = true;
            // Marks the wave manager as running the tutorial rather than a normal level.
            LevelScene.Manager.GetComponent<NewWave>().isTutorial = true;
            var board = new GameObject("TutorialDisplay", typeof(CanvasGroup));
            board.transform.parent = LevelScene.Canvas.transform;
            // The board starts hidden, and the tests read this alpha to tell when a board is
            // showing.
            board.GetComponent<CanvasGroup>().alpha = 0;
            new GameObject("TextTutorialTitle", typeof(Text)).transform.parent = board.transform;
            new GameObject("TextTutorialBody", typeof(Text)).transform.parent = board.transform;
            GameObject audio = GameObject.Find("AudioManager");
            var music = audio.AddComponent<FadeInMusic>();
            music.backgroundMusic = audio.GetComponent<AudioSource>();
            music.startAwake = true;
            LevelScene.PowerupParent.transform.Find("WeaponBoost").gameObject.SetActive(true);
            new GameObject("TutorialManager", typeof(TutorialStepByStep));
        }

        static string Title => GameObject.Find("TextTutorialTitle").GetComponent<Text>().text;
        static float Alpha => GameObject.Find("TutorialDisplay").GetComponent<CanvasGroup>().alpha;
        /// <summary>
        /// Reads NewWave's static enemy array, so a slot can be looked up without a reference to
        /// the manager.
        /// </summary>
        static GameObject Enemy(int slot) => NewWave.arrayOfEnemies[slot].gameObject;
        static PlayerControls Controls => LevelScene.Player.GetComponent<PlayerControls>();

        static void Drag(GameObject stick, Vector3 offset)
        {
            Vector3 centre = stick.transform.position;
            // OnDrag takes a screen position, so adding the offset to the stick's centre makes the
            // offset the push direction and size.
            stick.GetComponent<SimpleJoystick>().OnDrag(new Vector2(centre.x + offset.x, centre.y + offset.y));
        }

        static void Release(GameObject stick) => stick.GetComponent<SimpleJoystick>().OnPointerUp();

        // Loads the tutorial and touches both sticks, as a player leaves its start screen.
        static void StartTutorial()
        {
            Engine.Load("GameLevelTutorial", Build);
            Engine.Step();
            Drag(LevelScene.MoveStick, new Vector3(0, 1, 0));
            Drag(LevelScene.AimStick, new Vector3(0, 1, 0));
            // The step between touching and releasing lets the sticks register the touch before it
            // ends.
            Engine.Step();
            Release(LevelScene.MoveStick);
            Release(LevelScene.AimStick);
            Engine.Step();
        }

        // Pushes the left stick toward the spot, then away for as many physics steps, so the ship
        // stops there.
        static void FlyTo(Vector3 spot)
        {
            // The push is always 50 long in the direction of the target, however far away the
            // target is.
            Vector3 way = spot - LevelScene.Player.transform.position, push = Vector3.Normalize(way) * 50;
            // The number of steps grows with the square root of the distance: for 1 unit, sqrt(1 /
            // 0.02) ≈ 7.07, which rounds to 7 steps each way.
            int steps = (int)Math.Round(Math.Sqrt(way.magnitude / 0.02f));
            // Pushing the other way for the same number of steps takes back the speed gained, so
            // the ship comes to rest near the spot.
            foreach (Vector3 offset in new[] { push, -push })
            {
                Drag(LevelScene.MoveStick, offset);
                for (int i = 0; i < steps; i++) Engine.Step(0.02f);
            }
            Release(LevelScene.MoveStick);
        }

        // Holds the right stick toward the enemy, following it, until it is down.
        static void ShootDown(int slot)
        {
            // The aim is recomputed every step because the enemy moves while it is being shot.
            while (Enemy(slot).activeSelf)
            {
                Drag(LevelScene.AimStick, Vector3.Normalize(Enemy(slot).transform.position - LevelScene.Player.transform.position) * 50);
                Engine.Step();
            }
            Release(LevelScene.AimStick);
            Engine.Step();
        }

        [Fact]
        public void EachBoardWaitsForItsActionAndTheLastReturnsToTheMenu()
        {
            PlayerPrefs.SetInt("shipSelected", 3); // a gauss ship: the tutorial hands out the blaster
            StartTutorial();
            // At 2.5 s no board is showing yet; by 3.5 s the welcome board is fully up.
            Engine.Run(2.5f);
            Assert.Equal(0f, Alpha);
            Engine.Run(1f);
            Assert.StartsWith("Welcome to ", Title);
            Assert.Equal(1f, Alpha);
            Engine.Run(27.5f); // the welcome closes by itself; movement waits for the stick
            Assert.Equal("Basic movement", Title);
            Assert.Equal(1f, Alpha);
            // No power weapon yet, so the power-up step below can show the change.
            Assert.False(Controls.powerWeapon);

            // The movement board waits for stick input; flying the ship satisfies it, and the next
            // board is up 6.5 s later.
            FlyTo(new Vector3(-1, 0, 0));
            Engine.Run(6.5f);
            Assert.Equal("Shooting", Title);
            Drag(LevelScene.AimStick, new Vector3(0, 50, 0));
            Engine.Run(0.5f);
            Release(LevelScene.AimStick);
            // Pooled blaster bullets are in flight but no gauss shots are, even though the ship
            // chosen fires gauss.
            Assert.True(MiniBossTests.Active("Pooled bullets") > 0);
            Assert.Equal(0, MiniBossTests.Active("Pooled gauss"));

            Engine.Run(6.5f);
            Assert.Equal("Enemies", Title);
            ShootDown(0);
            GameObject boost = LevelScene.PowerupParent.transform.Find("WeaponBoost").gameObject;
            Assert.True(boost.activeSelf);
            // The boost appears exactly where the first enemy went down.
            Assert.Equal(Enemy(0).transform.position, boost.transform.position);
            FlyTo(boost.transform.position); // sitting on it: taken only 2 s after its board is up
            Engine.Run(7f);
            Assert.Equal("Power-ups", Title);
            Assert.Equal(1f, Alpha);
            // The ship is already sitting on the boost with its board up, but the weapon stays off
            // until 1.5 s later.
            Assert.False(Controls.powerWeapon);
            Engine.Run(1.5f);
            Assert.True(Controls.powerWeapon);
            Assert.False(boost.activeSelf);

            FlyTo(new Vector3(-4, 0, 0));
            Engine.Run(1.5f);
            Assert.Equal("Weapon upgrades", Title);
            // Downing slot 2 first leaves slot 0 alive and the board still up, so this board waits
            // for all three enemies.
            Assert.True(Enemy(0).activeSelf && Enemy(1).activeSelf && Enemy(2).activeSelf);
            ShootDown(2);
            Assert.True(Enemy(0).activeSelf);
            Assert.Equal(1f, Alpha);
            ShootDown(0);
            ShootDown(1);

            Engine.Run(3f);
            Assert.Equal("Dashing", Title);
            Engine.Run(5f);
            Assert.Equal("Dashing", Title);
            Input.gyro.rotationRate = new Vector3(10, 0, 0); // a shake with the stick centred dashes on the spot
            // One physics step with the shake is enough to trigger the dash.
            Engine.Step(0.02f);
            Input.gyro.rotationRate = Vector3.zero;

            Engine.Run(3f);
            Assert.Equal("Smashing", Title);
            Drag(LevelScene.AimStick, Vector3.Normalize(Enemy(0).transform.position - LevelScene.Player.transform.position) * 50);
            Engine.Run(1.5f); // blasters do no damage here: only a ram downs it
            Release(LevelScene.AimStick);
            // Health is unchanged after 1.5 s of fire, matching the comment above.
            Assert.Equal(5f, Enemy(0).GetComponent<EnemyType1>().health);
            // Flying onto the enemy rams it; the ship's trigger collider set in Build is what lets
            // this contact count.
            FlyTo(Enemy(0).transform.position);
            Assert.False(Enemy(0).activeSelf);

            Engine.Run(3f);
            Assert.Equal("Tutorial completed", Title);
            Engine.Run(8f);
            Assert.Equal(1f, Alpha);
            while (Alpha == 1) Engine.Step();
            // The pause button is disabled while the tutorial is leaving.
            Assert.False(GameObject.Find("ButtonPause").GetComponent<Button>().interactable);
            Engine.Run(3.3f);
            Assert.Equal("GameLevelTutorial", SceneManager.GetActiveScene().name);
            // Camera fading toward black and music nearly silent while the scene is still the
            // tutorial; the loading screen follows about 0.3 s later.
            Assert.True(LevelScene.Camera.GetComponent<FadeInOut>().alpha > 0.8f);
            Assert.True(GameObject.Find("AudioManager").GetComponent<AudioSource>().volume < 0.1f);
            Engine.Run(0.3f);
            Assert.Equal("LoadingScreenMainMenu", SceneManager.GetActiveScene().name);
        }

        // A missile where the ship is, for one physics step.
        static void Hit()
        {
            // The "Missile" tag and a trigger collider make this object count as a hit against the
            // ship.
            var missile = new GameObject("Missile", typeof(SphereCollider)) { tag = "Missile" };
            missile.GetComponent<SphereCollider>().isTrigger = true;
            missile.transform.position = LevelScene.Player.transform.position;
            Engine.Step(0.02f);
            // Deactivating it after one step means each call lands exactly one hit.
            missile.SetActive(false);
            Engine.Step(0.02f);
        }

        [Fact]
        public void AHitWithTheShieldEmptyDoesNotEndTheTutorial()
        {
            StartTutorial();
            Engine.Run(1.5f);
            // Five hits, then a pause and a sixth: by the test's name, this last hit lands with
            // the shield empty.
            for (int i = 0; i < 5; i++) Hit();
            Engine.Run(0.3f);
            Hit();
            Engine.Run(6f);
            // After 6 s the ship is still active and the scene has not changed.
            Assert.True(LevelScene.Player.transform.Find("Ship").gameObject.activeSelf);
            Assert.Equal("GameLevelTutorial", SceneManager.GetActiveScene().name);
        }
    }
}
