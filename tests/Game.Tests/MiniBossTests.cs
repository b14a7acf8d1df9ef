/*
 * Covers the mini boss and the boss missile in loaded levels. The shared helpers build the missile
 * pool, empty the enemy pools, start a level with both sticks touched, fire one player shot into a
 * target for a single physics step, and count active pool children. The other boss tests reuse
 * them through their internal access. A test seeds the level through StartLevel, with a lambda
 * adding its own objects, then advances time and checks activity, position, shield fill, score and
 * particle use.
 */
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MiniBossTests : EngineTest
    {
        // The boss missile pool as the mini boss and boss levels hold it: homing missiles with a
        // trigger capsule, under "Pooled missiles".
        internal static void BuildMissilePool()
        {
            // The missile prefab carries a controller, a body, a trigger capsule, the enemy firing
            // script and BossMissile.
            var missile = Engine.Prefab("BossMissile", typeof(CharacterController), typeof(Rigidbody), typeof(CapsuleCollider), typeof(FireParticleEnemy), typeof(BossMissile));
            missile.tag = "Missile";
            missile.GetComponent<CapsuleCollider>().isTrigger = true;
            // The missile is its own firing reference.
            missile.GetComponent<FireParticleEnemy>().enemyShip = missile.transform;
            var script = missile.GetComponent<BossMissile>();
            script.movementSpeed = 2f;
            script.spawnParticle = Particle(missile, "SpawnParticle");
            script.traceParticle = Particle(missile, "TraceParticle");
            var pool = new GameObject("Pooled missiles", typeof(ObjectPoolerBossMissile));
            // A "PooledObjects" object must already exist, so this runs after LevelScene.Build.
            // GameObject.Find returns null otherwise.
            pool.transform.parent = GameObject.Find("PooledObjects").transform;
            pool.GetComponent<ObjectPoolerBossMissile>().poolObject = missile;
        }

        // Empties the enemy pools, so the wave's ordinary ships stay out of a test.
        internal static void NoEnemyShips()
        {
            // Each MonoBehaviour under "Pooled enemies" must have public fields named pooledAmount
            // and willGrow. Otherwise GetField returns null and SetValue throws.
            foreach (MonoBehaviour pool in GameObject.Find("Pooled enemies").GetComponentsInChildren<MonoBehaviour>())
            {
                pool.GetType().GetField("pooledAmount").SetValue(pool, 0);
                pool.GetType().GetField("willGrow").SetValue(pool, false);
            }
        }

        static ParticleSystem Particle(GameObject parent, string name)
        {
            var go = new GameObject(name, typeof(ParticleSystem));
            go.transform.parent = parent.transform;
            return go.GetComponent<ParticleSystem>();
        }

        // Loads the level with the extra objects and touches both sticks, as a player starts it.
        internal static void StartLevel(string scene, string planet, System.Action extra)
        {
            // Ship 1 and three lives are seeded before the load, so the level can read them as it
            // starts.
            PlayerPrefs.SetInt("shipSelected", 1);
            PlayerPrefs.SetInt("playerLives", 3);
            Engine.Load(scene, () =>
            {
                LevelScene.Build(planet);
                extra();
            });
            // One step lets the level start. Then each stick is dragged one unit up, stepped,
            // released and stepped again, as a player's first touch would do.
            Engine.Step();
            foreach (GameObject stick in new[] { LevelScene.MoveStick, LevelScene.AimStick })
                stick.GetComponent<SimpleJoystick>().OnDrag(new Vector2(stick.transform.position.x, stick.transform.position.y + 1));
            Engine.Step();
            LevelScene.MoveStick.GetComponent<SimpleJoystick>().OnPointerUp();
            LevelScene.AimStick.GetComponent<SimpleJoystick>().OnPointerUp();
            Engine.Step();
        }

        // A player shot from its pool, where the target is in the next physics step, for that step.
        internal static void Shoot(GameObject target, string pool = "Pooled bullets")
        {
            // Any pool name other than the gauss or freeze pool falls back to ordinary bullets.
            GameObject shot = pool == "Pooled gauss" ? ObjectPoolerPlayerGauss.current.GetPooledObject()
                : pool == "Pooled freeze" ? ObjectPoolerPlayerFreeze.current.GetPooledObject() : ObjectPoolerPlayerBullet.current.GetPooledObject();
            Rigidbody body = target.GetComponent<Rigidbody>();
            // A moving target is led by one 0.02 s step of its velocity. For a target moving at 5
            // units/s, the shot sits 0.1 units ahead.
            shot.transform.position = target.transform.position + (body != null ? body.velocity * 0.02f : Vector3.zero);
            shot.SetActive(true);
            // The shot is live for exactly one physics step. It is then turned off and one more
            // step passes before the next shot.
            Engine.Step(0.02f);
            shot.SetActive(false);
            Engine.Step(0.02f);
        }

        internal static float Shield() => GameObject.Find("MainShieldOverlay").GetComponent<Image>().fillAmount;

        /// <summary>
        /// Counts only the direct children of the named object whose own active flag is set.
        /// </summary>
        internal static int Active(string pool)
        {
            int count = 0;
            Transform parent = GameObject.Find(pool).transform;
            for (int i = 0; i < parent.childCount; i++)
                if (parent.GetChild(i).gameObject.activeSelf) count++;
            return count;
        }

        /// <summary>
        /// Returns the first active child of the missile pool, or null when none is out.
        /// </summary>
        static GameObject ActiveMissile()
        {
            Transform pool = GameObject.Find("Pooled missiles").transform;
            for (int i = 0; i < pool.childCount; i++)
                if (pool.GetChild(i).gameObject.activeSelf) return pool.GetChild(i).gameObject;
            return null;
        }

        [Fact]
        public void PlanetTwoMakesTheMiniBossWhichFiresMissilesAndPaysItsScoreWhenShotDown()
        {
            StartLevel("GameLevel2", "Planet 2", () =>
            {
                GameObject boss = LevelScene.Enemy(typeof(MiniBoss1), "MiniBoss1", 20);
                var script = boss.GetComponent<MiniBoss1>();
                script.bossHealth = 50;
                script.scoreValue = 1000;
                script.movementSpeed = 2f;
                script.shotFrequency = 1;
                boss.AddComponent<FireMissile>().bossTurret = boss.transform.Find("Turret");
                // The test's boss object is placed in NewWave's slot, which the wave later
                // replaces with a clone.
                LevelScene.Manager.GetComponent<NewWave>().miniBoss1 = boss;
                BuildMissilePool();
                // With the enemy pools emptied, only the mini boss and its missiles are in play.
                NoEnemyShips();
            });
            LevelScene.Player.transform.position = new Vector3(0, -6, 0);
            Engine.Run(0.1f);
            GameObject miniBoss = LevelScene.Manager.GetComponent<NewWave>().miniBoss1;
            // NewWave has made a clone, kept it inactive at z = 20 and listed it among the
            // enemies.
            Assert.Equal("MiniBoss1(Clone)", miniBoss.name);
            Assert.False(miniBoss.activeSelf);
            Assert.Equal(new Vector3(0, 0, 20), miniBoss.transform.position);
            Assert.Contains(miniBoss.transform, NewWave.arrayOfEnemies);

            // Wave 4 lets it out after its last spawns; it flies in from the planet and fires.
            miniBoss.SetActive(true);
            Engine.Run(1.5f);
            // After 1.5 s the boss has flown in to under z = 2, its missile is out, and the shield
            // is still full.
            Assert.True(miniBoss.transform.position.z < 2f);
            Assert.Equal(1f, Shield());
            Assert.NotNull(ActiveMissile());

            // Neither the ninth hit nor the score change comes early. The tenth gauss hit brings
            // the boss down and pays exactly 1000 points.
            for (int i = 0; i < 9; i++) Shoot(miniBoss, "Pooled gauss");
            Assert.True(miniBoss.activeSelf);
            Assert.Equal(0f, ScoreManager.current.score);
            Shoot(miniBoss, "Pooled gauss");
            Engine.Run(0.1f);
            Assert.False(miniBoss.activeSelf);
            Assert.Equal(1000f, ScoreManager.current.score);
            Assert.True(Active("Pooled particles") > 0);
        }

        // A launcher above the ship with the missile pool, in a level that spawns nothing.
        static FireMissile StartMissileLevel()
        {
            FireMissile launcher = null;
            // The tutorial planet spawns nothing, so the launcher's missile is the only threat.
            StartLevel("GameLevel1", "Planet Tutorial", () =>
            {
                BuildMissilePool();
                launcher = new GameObject("Launcher", typeof(FireMissile)).GetComponent<FireMissile>();
                launcher.bossTurret = launcher.transform;
                // The launcher sits six units above the origin, so the missile starts that far
                // out.
                launcher.transform.position = new Vector3(0, 6, 0);
            });
            return launcher;
        }

        [Fact]
        public void AMissileHomesUnarmedThenFliesStraightAndBlowsUpOnTheShip()
        {
            StartMissileLevel().Fire();
            GameObject missile = ActiveMissile();
            float start = missile.transform.position.magnitude;
            Engine.Run(1f);
            // In one second the missile must close more than one unit toward the origin.
            Assert.True(missile.transform.position.magnitude < start - 1f);

            // Unarmed, touching the ship hurts it but the missile flies on.
            LevelScene.Player.transform.position = missile.transform.position;
            Engine.Step();
            // The shield drops to 0.77, compared to two decimal places.
            Assert.Equal(0.77f, Shield(), 2);
            Assert.True(missile.activeSelf);

            // With the ship three units below it, the missile reaches the ship and explodes within
            // 1.8 s, taking the shield under 0.6.
            LevelScene.Player.transform.position = missile.transform.position + new Vector3(0, -3, 0);
            Engine.Run(1.8f);
            Assert.False(missile.activeSelf);
            Assert.True(Shield() < 0.6f);
            // Exactly one explosion particle is used.
            Assert.Equal(1, Active("Pooled particles"));
        }

        [Fact]
        public void TenDamageShootsAMissileDownAndItComesBackFresh()
        {
            FireMissile launcher = StartMissileLevel();
            launcher.Fire();
            GameObject missile = ActiveMissile();
            // One step lets the new missile settle before the shots begin. The ten default bullet
            // hits bring it down without touching the shield.
            Engine.Step();
            for (int i = 0; i < 9; i++) Shoot(missile);
            Assert.True(missile.activeSelf);
            Shoot(missile);
            Assert.False(missile.activeSelf);
            Assert.Equal(1f, Shield());

            launcher.Fire();
            // The pool hands back the same object.
            Assert.Same(missile, ActiveMissile());
            Engine.Step();
            // Nine hits again fail to bring it down, so its health was reset when it came back.
            for (int i = 0; i < 9; i++) Shoot(missile);
            Assert.True(missile.activeSelf);
        }

        [Fact]
        public void AShotOnAnArmedMissileBlowsItUpAndItComesBackFresh()
        {
            StartMissileLevel().Fire();
            GameObject missile = ActiveMissile();
            // Armed on the step after its homing ends.
            while (missile.GetComponent<BossMissile>().movementSpeed > 0.7f) Engine.Step(0.02f);
            // One more step after the speed drop reaches the step on which the missile becomes
            // armed.
            Engine.Step(0.02f);
            Shoot(missile, "Pooled gauss");
            Assert.False(missile.activeSelf);
            Assert.Equal(1, Active("Pooled particles"));
            // After exploding, the missile's health is back at 10, ready for reuse.
            Assert.Equal(10f, missile.GetComponent<BossMissile>().health);
        }
    }
}
