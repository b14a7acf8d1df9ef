/*
 * Plays level scenes built by LevelScene through the engine harness to check the player's ship.
 * The tests cover the start screen, movement and dash, each weapon, powerups, shield damage and
 * death, the camera and bounds, and IgnoreCollision. StartLevel saves the ship and lives to
 * PlayerPrefs, loads the level and touches both joysticks, which the first test shows is what
 * releases the paused time scale. Input comes from calling SimpleJoystick handlers and setting the
 * harness's Input fakes. Contact comes from Hit and Powerup, which place an object on the ship for
 * a physics step. MiniBossTests.Active counts live objects in a named pool.
 */
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests : EngineTest
    {
        /// <summary>
        /// Drag is measured from the stick's own position, so dx and dy are the push relative to
        /// its centre.
        /// </summary>
        static void Drag(GameObject stick, float dx, float dy)
        {
            Vector3 centre = stick.transform.position;
            stick.GetComponent<SimpleJoystick>().OnDrag(new Vector2(centre.x + dx, centre.y + dy));
        }

        static void Release(GameObject stick) => stick.GetComponent<SimpleJoystick>().OnPointerUp();

        // Loads a level with the given ship and touches both sticks, as a player starts it.
        static void StartLevel(int ship = 1, int lives = 3)
        {
            // The ship and lives are saved before the load so that level start-up reads them.
            PlayerPrefs.SetInt("shipSelected", ship);
            PlayerPrefs.SetInt("playerLives", lives);
            Engine.Load("GameLevel1", () => LevelScene.Build());
            Engine.Step();
            // Both sticks are pushed, stepped, then released, because time stays stopped until
            // each stick has been touched (see the start-screen test).
            Drag(LevelScene.MoveStick, 0, 1);
            Drag(LevelScene.AimStick, 0, 1);
            Engine.Step();
            Release(LevelScene.MoveStick);
            Release(LevelScene.AimStick);
            Engine.Step();
        }

        static float Fill(string image) => GameObject.Find(image).GetComponent<Image>().fillAmount;

        // A trigger with the tag (an enemy bullet from its pool), where the ship is, for one physics step.
        static void Hit(string tag)
        {
            // An enemy bullet is taken from its pool so it has whatever the pool's objects carry.
            // Any other tag gets a new bare trigger sphere.
            GameObject thing = tag == "enemyBullet" ? ObjectPoolerEnemyBullet.current.GetPooledObject() : new GameObject(tag, typeof(SphereCollider)) { tag = tag };
            thing.GetComponent<SphereCollider>().isTrigger = true;
            thing.transform.position = LevelScene.Player.transform.position;
            thing.SetActive(true);
            // One 0.02 s step with the trigger on the ship and one with it off, so each Hit counts
            // as a single contact. The object is left inactive afterwards.
            Engine.Step(0.02f);
            thing.SetActive(false);
            Engine.Step(0.02f);
        }

        [Fact]
        public void StartScreenHoldsTimeUntilBothSticksAreTouched()
        {
            Engine.Load("GameLevel1", () => LevelScene.Build());
            Engine.Run(1f);
            // Until both sticks are touched, Time.timeScale stays 0 and the start menu is fully
            // shown; touching one stick alone is not enough.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(1f, GameObject.Find("StartMenu").GetComponent<CanvasGroup>().alpha);
            Drag(LevelScene.MoveStick, 20, 0);
            Engine.Run(0.5f);
            Assert.Equal(0f, Time.timeScale);
            Drag(LevelScene.AimStick, 0, 20);
            Engine.Run(1f);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(0f, GameObject.Find("StartMenu").GetComponent<CanvasGroup>().alpha);
        }

        [Fact]
        public void LeftStickPushesTheShipAndAFlickOrFDashesOnceATimer()
        {
            StartLevel();
            Drag(LevelScene.MoveStick, 50, 0);
            Engine.Run(0.5f);
            var body = LevelScene.Player.GetComponent<Rigidbody>();
            // A push along x alone moves the ship along x and keeps y at 0 to three decimals.
            Assert.True(LevelScene.Player.transform.position.x > 1f);
            Assert.Equal(0f, LevelScene.Player.transform.position.y, 3);

            float before = body.velocity.x;
            // A gyro rotation rate acts as the flick. One step of it is expected to add more than
            // 250 to x velocity, while holding it 0.3 s longer adds less than 50, so it dashes
            // once per flick. After 0.5 s at rest, the F key gives a second dash.
            Input.gyro.rotationRate = new Vector3(10, 0, 0);
            Engine.Step(0.02f);
            Assert.True(body.velocity.x - before > 250f);
            before = body.velocity.x;
            Engine.Run(0.3f);
            Assert.True(body.velocity.x - before < 50f);
            Input.gyro.rotationRate = Vector3.zero;
            Engine.Run(0.5f);
            Input.PressKey(KeyCode.F);
            Engine.Step(0.02f);
            Assert.True(body.velocity.x - before > 250f);
        }

        [Fact]
        public void BlasterFiresPooledShotsAtItsIntervalThreeWithTheBoostAndTheyGoBack()
        {
            StartLevel(ship: 1);
            Drag(LevelScene.AimStick, 0, 50);
            // Holding aim for one second is expected to give 6 or 7 live shots. After release, 3.5
            // s is enough for every shot to go back to the pool.
            Engine.Run(1f);
            int shots = MiniBossTests.Active("Pooled bullets");
            Assert.InRange(shots, 6, 7);
            Release(LevelScene.AimStick);
            Engine.Run(3.5f);
            Assert.Equal(0, MiniBossTests.Active("Pooled bullets"));

            // With powerWeapon set, a 0.1 s burst shows three shots at once.
            LevelScene.Player.GetComponent<PlayerControls>().powerWeapon = true;
            Drag(LevelScene.AimStick, 0, 50);
            Engine.Run(0.1f);
            Assert.Equal(3, MiniBossTests.Active("Pooled bullets"));
        }

        [Fact]
        public void LaserDamagesWhatItsLineHits()
        {
            StartLevel(ship: 2);
            // The spawner is moved to just above the ship so that the laser, aimed straight up at
            // (0, 50), crosses the spawned enemy. After one second the LineRenderer is drawn and
            // the enemy's health is at 4.5 or below.
            GameObject.Find("EnableEnemy1Spawn").transform.position = new Vector3(0, 2.5f, 0);
            LevelScene.Manager.GetComponent<EnableEnemy1>().Spawn();
            Engine.Step();
            EnemyType1 enemy = GameObject.Find("EnemyType11(Clone)").GetComponent<EnemyType1>();
            Drag(LevelScene.AimStick, 0, 50);
            Engine.Run(1f);
            Assert.True(LevelScene.Player.GetComponent<LineRenderer>().enabled);
            Assert.InRange(enemy.health, 0f, 4.5f);
        }

        [Theory]
        [InlineData(3, "Pooled gauss")]
        [InlineData(4, "Pooled freeze")]
        public void GaussAndFreezeFireFromTheirPools(int ship, string pool)
        {
            // Ship numbers 3 and 4 select the gauss and freeze weapons. Each is checked by a live
            // object in its own pool.
            StartLevel(ship);
            Drag(LevelScene.AimStick, 50, 0);
            Engine.Run(0.3f);
            Assert.True(MiniBossTests.Active(pool) > 0);
        }

        [Fact]
        public void FreezeFiredAgainAfterItsEndSoundHasPlayedSoundsTheFreezeAgain()
        {
            StartLevel(ship: 4);
            AudioSource sound = LevelScene.Player.transform.Find("WeaponSound").GetComponent<AudioSource>();
            Drag(LevelScene.AimStick, 50, 0);
            Engine.Run(0.2f);
            Release(LevelScene.AimStick);
            Engine.Run(0.2f);
            Assert.Equal("FreezeEndSound", sound.clip.name);
            sound.Stop(); // the end sound has run out
            Drag(LevelScene.AimStick, 50, 0);
            Engine.Step(0.02f);
            // Firing again must switch the clip back to FreezeSound and play it looping, instead
            // of staying on the end clip.
            Assert.Equal("FreezeSound", sound.clip.name);
            Assert.True(sound.isPlaying && sound.loop);
        }

        /// <summary>
        /// Moves a named child of the powerup parent onto the ship and activates it for one physics
        /// step. Callers read activeSelf to see whether it was taken.
        /// </summary>
        static GameObject Powerup(string name)
        {
            GameObject power = LevelScene.PowerupParent.transform.Find(name).gameObject;
            power.transform.position = LevelScene.Player.transform.position;
            power.SetActive(true);
            Engine.Step(0.02f);
            return power;
        }

        [Fact]
        public void PowerupsStartTheirTimedBarsRaiseTheCapArmourAndBlinkAway()
        {
            StartLevel();
            var controls = LevelScene.Player.GetComponent<PlayerControls>();
            var shield = LevelScene.Player.GetComponent<PlayerShield>();
            // A taken powerup is expected to deactivate, set its effect and play the parent's
            // pickup sound.
            Assert.False(Powerup("WeaponBoost").activeSelf);
            Assert.True(controls.powerWeapon);
            Assert.True(LevelScene.PowerupParent.GetComponent<AudioSource>().isPlaying);
            // The bar's fill is about half after 10 s and zero, with powerWeapon off, after 20.1
            // s, so the boost lasts about 20 s.
            Engine.Run(10f);
            Assert.InRange(Fill("PowerWeapon"), 0.45f, 0.55f);
            Engine.Run(10.1f);
            Assert.False(controls.powerWeapon);
            Assert.Equal(0f, Fill("PowerWeapon"));

            Powerup("DamageMultiplier");
            Assert.True(controls.powerDamage);
            Powerup("ExtraHealth");
            // ExtraHealth raises maxShield to 125. Armour then absorbs one missile, which leaves
            // armour off and the cap still at 125.
            Assert.Equal(125, shield.maxShield);
            Powerup("Armour");
            Assert.True(shield.armour);
            Hit("Missile");
            Assert.False(shield.armour);
            Assert.Equal(125, shield.maxShield);

            // A powerup left away from the ship is still active at 11 s and gone by 15 s.
            GameObject missed = LevelScene.PowerupParent.transform.Find("ScoreMultiplier").gameObject;
            missed.transform.position = new Vector3(5, 5, 0);
            missed.SetActive(true);
            Engine.Run(11f);
            Assert.True(missed.activeSelf);
            Engine.Run(4f);
            Assert.False(missed.activeSelf);
        }

        [Fact]
        public void APowerupTakenWhileBlinkedOffShowsWhenItComesBack()
        {
            StartLevel();
            GameObject power = LevelScene.PowerupParent.transform.Find("DamageMultiplier").gameObject;
            Vector3 away = LevelScene.Player.transform.position + new Vector3(5, 5, 0);
            power.transform.position = away;
            power.SetActive(true);
            // After 10.1 s the untaken powerup has its renderer off. It is taken in that state and
            // later reactivated, and its renderer must show again, so the hidden state must not
            // carry into the next activation.
            Engine.Run(10.1f);
            Assert.False(power.GetComponent<MeshRenderer>().enabled);
            power.transform.position = LevelScene.Player.transform.position;
            Engine.Step(0.02f);
            Assert.False(power.activeSelf);
            power.transform.position = away;
            power.SetActive(true);
            Engine.Step();
            Assert.True(power.GetComponent<MeshRenderer>().enabled);
        }

        [Fact]
        public void HitsDrainTheShieldByTheirAmountsAndItRechargesAfterASecond()
        {
            StartLevel();
            // One enemy bullet leaves the overlay at 0.95, and a missile then takes it to 0.72
            // while MainShield reads 0.75. The overlay stays below 0.75 through 0.8 s and reads
            // about 0.75 by 1.8 s.
            Hit("enemyBullet");
            Assert.Equal(0.95f, Fill("MainShieldOverlay"), 2);
            Hit("Missile");
            Assert.Equal(0.72f, Fill("MainShieldOverlay"), 2);
            Assert.Equal(0.75f, Fill("MainShield"));
            Engine.Run(0.8f);
            Assert.True(Fill("MainShieldOverlay") < 0.75f);
            Engine.Run(1f);
            Assert.Equal(0.75f, Fill("MainShieldOverlay"), 1);
        }

        [Theory]
        [InlineData(2, "LoadingScreenMap", 1)]
        [InlineData(1, "LoadingScreenGameOver", -1)]
        public void AHitWithTheShieldEmptyExplodesTheShipAndCostsALife(int lives, string scene, int livesSaved)
        {
            StartLevel(lives: lives);
            Engine.Run(1.5f);
            // Five missiles empty the shield while the ship survives. Only the sixth, on an empty
            // shield, hides the Ship child and shows Game over!.
            for (int i = 0; i < 5; i++) Hit("Missile");
            Engine.Run(0.3f);
            Assert.True(LevelScene.Player.transform.Find("Ship").gameObject.activeSelf);
            Hit("Missile");
            Engine.Run(1f);
            Assert.False(LevelScene.Player.transform.Find("Ship").gameObject.activeSelf);
            Assert.Equal("Game over!", GameObject.Find("WaveText").GetComponent<Text>().text);
            // Five seconds later the next scene is active. From 2 lives it is the map, with 1 life
            // saved. From 1 life it is the game-over loading screen, with -1 saved and
            // GameOverScene set to 1.
            Engine.Run(5f);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
            Assert.Equal(livesSaved, PlayerPrefs.GetInt("playerLives"));
            Assert.Equal(lives == 1 ? 1 : 0, PlayerPrefs.GetInt("GameOverScene"));
        }

        [Fact]
        public void StayingInABeamWithTheShieldEmptyCostsOneLife()
        {
            StartLevel(lives: 3);
            Engine.Run(1.5f);
            for (int i = 0; i < 5; i++) Hit("Missile");
            Engine.Run(0.3f);
            // The beam stays on the ship for a whole second, unlike Hit's single step. Three
            // yellow explosion emissions and lives going from 3 to 2 show that the lasting contact
            // costs only one life.
            var beam = new GameObject("Beam", typeof(SphereCollider)) { tag = "enemyBeam" };
            beam.GetComponent<SphereCollider>().isTrigger = true;
            beam.transform.position = LevelScene.Player.transform.position;
            Engine.Run(1f);
            Assert.Equal(3, GameObject.Find("PlayerExplosionYellow").GetComponent<ParticleSystem>().emitted);
            Engine.Run(5f);
            Assert.Equal("LoadingScreenMap", SceneManager.GetActiveScene().name);
            Assert.Equal(2, PlayerPrefs.GetInt("playerLives"));
        }

        [Fact]
        public void CameraFollowsTheShipInsideTheEdges()
        {
            StartLevel();
            Drag(LevelScene.MoveStick, 50, 0);
            Engine.Run(1f);
            Vector3 ship = LevelScene.Player.transform.position, camera = LevelScene.Camera.transform.position;
            Assert.True(ship.x > 1f);
            // The camera trails the ship: its x lies between half and all of the ship's x, and it
            // sits 10 units behind it in z.
            Assert.InRange(camera.x, ship.x / 2, ship.x);
            Assert.Equal(ship.z - 10, camera.z, 2);

            Transform top = GameObject.Find("Top").transform, left = GameObject.Find("Left").transform;
            // The NW corner lies up and to the left of SE and starts the NW line. The four edge
            // colliders face their sides, with Left's centre mirroring Right's about x = 0.
            Vector3 nw = GameObject.Find("NW").transform.position, se = GameObject.Find("SE").transform.position;
            Assert.True(nw.x < se.x && nw.y > se.y);
            Assert.Equal(nw, GameObject.Find("NW").GetComponent<LineRenderer>().positions[0]);
            Assert.True(GameObject.Find("Top").GetComponent<BoxCollider>().center.y > GameObject.Find("Bottom").GetComponent<BoxCollider>().center.y);
            Assert.True(GameObject.Find("Right").GetComponent<BoxCollider>().center.x > GameObject.Find("Left").GetComponent<BoxCollider>().center.x);
            Assert.Equal(-GameObject.Find("Right").GetComponent<BoxCollider>().center.x, left.GetComponent<BoxCollider>().center.x, 3);
        }

        [Fact]
        public void IgnoredCollidersDoNotMeet()
        {
            StartLevel();
            GameObject power = LevelScene.PowerupParent.transform.Find("WeaponBoost").gameObject;
            // IgnoreCollision is given the player in its list and one step before the pickup. The
            // powerup must then stay active, with powerWeapon off.
            power.AddComponent<IgnoreCollision>().objectsToIgnore = new System.Collections.Generic.List<GameObject> { LevelScene.Player };
            Engine.Step();
            Powerup("WeaponBoost");
            Assert.True(power.activeSelf);
            Assert.False(LevelScene.Player.GetComponent<PlayerControls>().powerWeapon);
        }
    }
}
