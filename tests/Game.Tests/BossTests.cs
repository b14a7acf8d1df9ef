/*
 * Builds the boss level by hand: a boss body carrying a blaster, a beam and a missile launcher as
 * child parts, each with its own rigidbody, trigger and model. An optional inspector can then
 * change the boss's health values before the level runs. The static boss field is set inside the
 * build callback, which Part and every test read afterwards. The tests advance time and fire at
 * the parts to check battle mode, phases, NewWave's currentWave, the WaveText banner, freezing,
 * and the scene and PlayerPrefs left by a win.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BossTests : EngineTest
    {
        /// <summary>
        /// Assigned inside StartBossLevel's callback; it stays null until that callback runs and is
        /// replaced by each new level.
        /// </summary>
        static Boss boss;

        /// <summary>
        /// Two materials; the tests read materials[0] and expect "Hull" to be swapped for "Hurt" or
        /// "Frozen" and back.
        /// </summary>
        static GameObject Model(GameObject parent)
        {
            var model = LevelScene.Make("Model", parent, typeof(MeshRenderer));
            model.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material { name = "Hull" }, new Material { name = "Glow" } };
            return model;
        }

        // A weapon part: its own body and trigger, its model and explosion.
        static GameObject Part(string name, string tag, float x, float y, params Type[] types)
        {
            // Parents the part to boss.gameObject, so it can only be called after boss has been
            // assigned in the build callback.
            var part = LevelScene.Make(name, boss.gameObject, types);
            part.tag = tag;
            part.transform.localPosition = new Vector3(x, y, 0);
            part.AddComponent<Rigidbody>();
            part.AddComponent<SphereCollider>().isTrigger = true;
            part.AddComponent<FireParticleEnemy>().enemyShip = part.transform;
            return part;
        }

        // The boss level at the given wave with the boss come in near the ship; no enemy ships.
        static void StartBossLevel(int wave, Action<Boss> inspector = null)
        {
            MiniBossTests.StartLevel("GameLevel8Boss", "Planet 8", () =>
            {
                // The boss body moves through a CharacterController rather than a rigidbody. Its
                // AudioSource is expected to be playing once battle starts.
                var body = LevelScene.Make("Boss", null, typeof(CharacterController), typeof(AudioSource), typeof(FireParticleEnemy), typeof(Boss));
                body.tag = "Boss";
                body.transform.position = new Vector3(0, 4, 5);
                body.GetComponent<FireParticleEnemy>().enemyShip = body.transform;
                boss = body.GetComponent<Boss>();
                boss.shipModel = Model(body);
                boss.exploder = LevelScene.Child<ParticleSystem>(body, "Exploder");
                boss.novaExploder = LevelScene.Child<ParticleSystem>(body, "NovaExploder");
                boss.rocketExploder = LevelScene.Child<ParticleSystem>(body, "RocketExploder");
                boss.frozenMat = new Material { name = "Frozen" };
                boss.hurtMaterial = new Material { name = "Hurt" };
                Transform player = LevelScene.Player.transform;

                boss.blasterWeapon = Part("Blaster", "BossBlaster", -3, 0, typeof(FireBulletEnemy), typeof(BossBlaster));
                var muzzle = LevelScene.Make("Muzzle", boss.blasterWeapon);
                muzzle.transform.localRotation = Quaternion.Euler(90, 0, 0);
                boss.blasterWeapon.GetComponent<FireBulletEnemy>().enemyTurrets = new[] { muzzle.transform };
                var blaster = boss.blasterWeapon.GetComponent<BossBlaster>();
                blaster.targetPlayer = player;
                blaster.blasterModel = Model(boss.blasterWeapon);

                // The laser part sits below the body at (0,-1.5) in local space. Its beam is a
                // separate trigger capsule tagged enemyBeam.
                boss.laserWeapon = Part("Laser", "BossBeam", 0, -1.5f, typeof(BossBeam));
                var beam = boss.laserWeapon.GetComponent<BossBeam>();
                beam.targetPlayer = player;
                beam.mainTurret = boss.laserWeapon.transform;
                beam.laserModel = Model(boss.laserWeapon);
                beam.beamCharge = LevelScene.Child<ParticleSystem>(boss.laserWeapon, "Charge");
                beam.beamWarningFlash = LevelScene.Child<ParticleSystem>(boss.laserWeapon, "WarningFlash");
                beam.beamSmallP = LevelScene.Child<ParticleSystem>(boss.laserWeapon, "BeamSmall");
                beam.beamNormalP = LevelScene.Child<ParticleSystem>(boss.laserWeapon, "BeamNormal");
                beam.beamLargeP = LevelScene.Child<ParticleSystem>(boss.laserWeapon, "BeamLarge");
                var ray = LevelScene.Make("Beam", boss.laserWeapon, typeof(CapsuleCollider));
                ray.tag = "enemyBeam";
                // The beam collider is expected to stay disabled while charging and to be enabled,
                // with a radius above 0.5, once the beam fires.
                beam.beamCollider = ray.GetComponent<CapsuleCollider>();
                beam.beamCollider.isTrigger = true;

                boss.missileWeapon = Part("MissileLauncher", "BossMissileLauncher", 3, 0, typeof(FireMissile), typeof(BossMissileLauncher));
                boss.missileWeapon.GetComponent<FireMissile>().bossTurret = boss.missileWeapon.transform;
                var launcher = boss.missileWeapon.GetComponent<BossMissileLauncher>();
                launcher.targetPlayer = player;
                launcher.missileModel = Model(boss.missileWeapon);

                LevelScene.Make("ExplosionTransform", null);
                MiniBossTests.BuildMissilePool();
                MiniBossTests.NoEnemyShips();
                var newWave = LevelScene.Manager.GetComponent<NewWave>();
                newWave.boss = body;
                // Wave 2 is an early battle and wave 4 the last one; the tests pass one or the
                // other.
                newWave.currentWave = wave;
                // Runs after every part is wired, so it can override values such as blasterHealth
                // or health before the level starts.
                inspector?.Invoke(boss);
            });
        }

        /// <summary>
        /// Counts only active children tagged enemyBullet, so other bullets in the same pool are
        /// not counted.
        /// </summary>
        static int EnemyShots()
        {
            int count = 0;
            Transform pool = GameObject.Find("Pooled bullets").transform;
            for (int i = 0; i < pool.childCount; i++)
                if (pool.GetChild(i).gameObject.activeSelf && pool.GetChild(i).tag == "enemyBullet") count++;
            return count;
        }

        [Fact]
        public void InBattleTheBossFiresBlasterMissilesAndBeamAndAHitLowersThePartAndTheBody()
        {
            StartBossLevel(2);
            Engine.Run(1.6f);
            Assert.True(boss.battleMode);
            // After 1.6 s of battle the blaster is expected to have fired between 2 and 4 shots,
            // with one missile out and the beam still charging.
            Assert.InRange(EnemyShots(), 2, 4);
            Assert.Equal(1, MiniBossTests.Active("Pooled missiles"));
            BossBeam beam = boss.laserWeapon.GetComponent<BossBeam>();
            Assert.True(beam.beamCharge.isPlaying);
            Assert.False(beam.beamCollider.enabled);
            Assert.True(boss.GetComponent<AudioSource>().isPlaying);

            Engine.Run(4f);
            // Four seconds later the charge has turned into a live beam.
            Assert.True(beam.beamCollider.enabled);
            Assert.True(beam.beamCollider.radius > 0.5f);

            MiniBossTests.Shoot(boss.blasterWeapon);
            // One default shot lowers both the part's health and the body's, and the hit is shown
            // by swapping the part model's first material to "Hurt".
            Assert.Equal(349f, boss.blasterHealth);
            Assert.Equal(999f, boss.health);
            Assert.Equal("Hurt", boss.blasterWeapon.transform.Find("Model").GetComponent<Renderer>().materials[0].name);
        }

        static string Banner() => GameObject.Find("WaveText").GetComponent<Text>().text;

        [Fact]
        public void LosingWeaponsMovesThePhasesOnAndItsDeathInTheLastBattleWinsTheGame()
        {
            // Seeds the currency at 10, so the final range 30..54 means the win pays between 20
            // and 44.
            PlayerPrefs.SetInt("upgradeCurrency", 10);
            // One hit is enough to destroy each weapon, and the body is low enough to be shot down
            // within this test.
            StartBossLevel(2, b => { b.blasterHealth = 1; b.laserHealth = 1; b.health = 100; });
            Engine.Run(1.5f);
            MiniBossTests.Shoot(boss.blasterWeapon);
            Assert.False(boss.blasterWeapon.activeSelf);
            // Losing the blaster moves the boss to phase 2 and ends battle mode.
            Assert.Equal(2, boss.phase);
            Assert.False(boss.battleMode);
            MiniBossTests.Shoot(boss.laserWeapon);
            Assert.False(boss.laserWeapon.activeSelf);
            // Losing the laser moves it to phase 3 and advances NewWave to wave 3, which the
            // banner announces.
            Assert.Equal(3, boss.phase);
            Assert.Equal(3, LevelScene.Manager.GetComponent<NewWave>().currentWave);
            Assert.Equal("Wave 3 start", Banner());

            // Wave 3 sends ships only; with none left the last battle starts.
            Engine.Run(5.5f);
            // After 5.5 s with no ships, wave 4 begins and the boss returns to battle.
            Assert.Equal("Wave 4 start", Banner());
            Assert.True(boss.battleMode);

            // This score is expected to be saved under GameLevel8BossScore when the game is won.
            ScoreManager.current.score = 1500;
            for (int i = 0; i < 9; i++) MiniBossTests.Shoot(boss.gameObject, "Pooled gauss");
            // Nine gauss hits leave the body at 8, so the tenth kills it.
            Assert.Equal(8f, boss.health);
            MiniBossTests.Shoot(boss.gameObject, "Pooled gauss");
            Engine.Run(1f);
            Assert.True(boss.novaExploder.isPlaying);
            Assert.Equal("Boss defeated", Banner());
            Engine.Run(6.5f);
            // The win plays the nova explosion and the "Boss defeated" banner, then after 6.5 s
            // loads the game-over loading scene with GameOverScene set to 0.
            Assert.Equal("LoadingScreenGameOver", SceneManager.GetActiveScene().name);
            Assert.Equal(0, PlayerPrefs.GetInt("GameOverScene", -1));
            Assert.Equal(1500, PlayerPrefs.GetInt("GameLevel8BossScore"));
            Assert.InRange(PlayerPrefs.GetInt("upgradeCurrency"), 10 + 20, 10 + 44);
        }

        [Fact]
        public void ItsLastHealthLostOnAWeaponKillsTheBossAndLaterHitsBringNoMoreWaves()
        {
            // With 3 body health, the blaster hit and one laser hit are enough to kill the boss.
            StartBossLevel(2, b => { b.blasterHealth = 1; b.health = 3; });
            Engine.Run(1.5f);
            NewWave newWave = LevelScene.Manager.GetComponent<NewWave>();
            MiniBossTests.Shoot(boss.blasterWeapon);
            // Destroying the blaster moves the wave to 3.
            Assert.Equal(3, newWave.currentWave);
            MiniBossTests.Shoot(boss.laserWeapon);
            Assert.True(boss.novaExploder.isPlaying);
            // The laser hit that kills the boss advances the wave to 4 once.
            Assert.Equal(4, newWave.currentWave);
            MiniBossTests.Shoot(boss.gameObject);
            // Hitting a dead boss must not advance the wave again.
            Assert.Equal(4, newWave.currentWave);
        }

        [Fact]
        public void ItsDeathInTheLastBattleLeavesTheCameraToTheEnding()
        {
            // At wave 4 the boss is already in its last battle, and a single blaster hit kills it.
            StartBossLevel(4, b => b.health = 2);
            Engine.Run(1.5f);
            Vector3 camera = LevelScene.Camera.transform.position;
            MiniBossTests.Shoot(boss.blasterWeapon);
            Engine.Run(3f);
            Assert.Equal("Boss defeated", Banner());
            // The camera is expected to stay where it was and stop following the ship, leaving the
            // view to the ending.
            Assert.Equal(camera, LevelScene.Camera.transform.position);
            Assert.False(LevelScene.Camera.GetComponent<CameraFollow>().enabled);
        }

        [Fact]
        public void FallingUnderFiveHundredStartsPhaseTwoAndTheNextWaveOnce()
        {
            // At 501, the first hit must leave the boss in phase 1 and the second must cross below
            // 500.
            StartBossLevel(2, b => b.health = 501);
            Engine.Run(1.5f);
            MiniBossTests.Shoot(boss.gameObject);
            Assert.Equal(1, boss.phase);
            MiniBossTests.Shoot(boss.gameObject);
            Assert.Equal(2, boss.phase);
            Assert.False(boss.battleMode);
            Assert.Equal(3, LevelScene.Manager.GetComponent<NewWave>().currentWave);
            // A third hit below 500 changes neither the phase nor the wave, so the transition
            // happens only once.
            MiniBossTests.Shoot(boss.gameObject);
            Assert.Equal(2, boss.phase);
            Assert.Equal(3, LevelScene.Manager.GetComponent<NewWave>().currentWave);
        }

        [Fact]
        public void The167thFreezeShotFreezesAPartForFiveSecondsAndItStopsAiming()
        {
            StartBossLevel(2);
            Engine.Run(1.5f);
            GameObject launcher = boss.missileWeapon;
            Renderer model = launcher.transform.Find("Model").GetComponent<Renderer>();
            // 166 freeze shots are not enough; the 167th shot freezes the part.
            for (int i = 0; i < 166; i++) MiniBossTests.Shoot(launcher, "Pooled freeze");
            Assert.False(launcher.GetComponent<BossMissileLauncher>().isFrozen);
            MiniBossTests.Shoot(launcher, "Pooled freeze");
            Assert.True(launcher.GetComponent<BossMissileLauncher>().isFrozen);
            Engine.Run(0.1f);
            // The frozen material appears within 0.1 s.
            Assert.Equal("Frozen", model.materials[0].name);

            Quaternion aim = launcher.transform.localRotation, blasterAim = boss.blasterWeapon.transform.localRotation;
            // Moving the player gives any aiming part a new direction to turn toward.
            LevelScene.Player.transform.position = new Vector3(6, -4, 0);
            Engine.Run(1f);
            // The frozen launcher keeps its rotation while the blaster still re-aims.
            Assert.Equal(aim, launcher.transform.localRotation);
            Assert.NotEqual(blasterAim, boss.blasterWeapon.transform.localRotation);
            Engine.Run(4f);
            // By about 5.1 s after the freeze the launcher has thawed and its model is back to
            // "Hull".
            Assert.False(launcher.GetComponent<BossMissileLauncher>().isFrozen);
            Assert.Equal("Hull", model.materials[0].name);
            Engine.Run(0.1f);
            // Within 0.1 s of thawing it aims again.
            Assert.NotEqual(aim, launcher.transform.localRotation);
        }
    }
}
