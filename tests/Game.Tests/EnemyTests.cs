/*
 * Plays a prepared level through LevelScene.Play and draws enemies from their pools with
 * LevelScene.Spawn(type, x, y), which returns the pooled instance it activated. Shots are taken
 * from the player's pools and placed directly on their target by Shoot. The tests check damage
 * amounts per weapon, hit and freeze materials, freeze timing, movement patterns for each enemy
 * type, the prefabs used on hard levels and power-up drops. Assert.Same checks rely on the pool
 * handing back the instance that was killed.
 */
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class EnemyTests : EngineTest
    {
        /// <summary>
        /// The first material of the ship model names its current look: "Material0" or "Material2"
        /// normally, and "Hurt" or "Frozen" after those effects.
        /// </summary>
        static string Look(EnemyType1 enemy) => enemy.shipModel.GetComponent<Renderer>().materials[0].name;

        // A shot from the player's pool, placed on the enemy for one physics step.
        static void Shoot(GameObject shot, Vector3 at)
        {
            shot.transform.position = at;
            shot.SetActive(true);
            Engine.Step(0.02f);
        }

        [Fact]
        public void EnemiesComeFromTheirPoolsDieToTheBlasterMoveAndHurtThePlayer()
        {
            LevelScene.Play();
            // The enemy pools hold 15 instances in total.
            Assert.Equal(15, GameObject.Find("Pooled enemies").transform.childCount);
            EnemyType1 chaser = LevelScene.Spawn(1, 0, 4);
            Assert.Equal(new Vector3(0, 4, 0), chaser.transform.position);
            // Holding the aim stick dragged fires the blaster until OnPointerUp releases it 1.5 s
            // later.
            LevelScene.AimStick.GetComponent<SimpleJoystick>().OnDrag(new Vector2(880, 250));
            Engine.Run(1.5f);
            LevelScene.AimStick.GetComponent<SimpleJoystick>().OnPointerUp();
            Assert.False(chaser.gameObject.activeSelf);
            Assert.Equal(100f, ScoreManager.current.score);
            // A kill is worth 100 points and raises the combo multiplier to 2; the floating score
            // text shows 100.
            Assert.Equal(2, ScoreManager.current.comboMulti);
            Assert.Equal("100", GameObject.Find("ScoreText(Clone)").GetComponent<TextMesh>().text);
            Assert.True(GameObject.Find("EnemyExplosion(Clone)").activeSelf);
            Assert.True(GameObject.Find("BulletHitSound").GetComponent<AudioSource>().isPlaying);
            // The shield stays full because the chaser dies before reaching the ship.
            Assert.Equal(1f, MiniBossTests.Shield());

            var enemies = new[] { LevelScene.Spawn(1, 0, 6), LevelScene.Spawn(2, -3, 5), LevelScene.Spawn(3, 0, 3), LevelScene.Spawn(4, 3, 5), LevelScene.Spawn(5, -2, 5) };
            // The pool hands back the killed chaser first, and reuse restores its health to 5.
            Assert.Same(chaser, enemies[0]);
            Assert.Equal(5f, chaser.health);
            var start = System.Array.ConvertAll(enemies, e => e.transform.position);
            Engine.Run(1.5f);
            // Each of the five types must move more than 0.5 in 1.5 s; the enemy's name in the
            // message shows which one failed.
            for (int i = 0; i < 5; i++) Assert.True(Vector3.Distance(start[i], enemies[i].transform.position) > 0.5f, enemies[i].name);
            Assert.True(MiniBossTests.Shield() < 1f);
        }

        [Fact]
        public void BlasterGaussAndRammingDamageByTheirAmountsAndAHitFlashes()
        {
            LevelScene.Play();
            EnemyType1 enemy = LevelScene.Spawn(1, -3, 4);
            Engine.Step();
            Shoot(ObjectPoolerPlayerBullet.current.GetPooledObject(), enemy.transform.position);
            // A blaster shot costs 1, taking 5 down to 4, and the "Hurt" flash clears within 0.1
            // s.
            Assert.Equal(4f, enemy.health);
            Assert.Equal("Hurt", Look(enemy));
            Assert.True(GameObject.Find("BulletHitSound").GetComponent<AudioSource>().isPlaying);
            Engine.Run(0.1f);
            Assert.Equal("Material0", Look(enemy));
            LevelScene.Player.GetComponent<PlayerControls>().powerDamage = true;
            Shoot(ObjectPoolerPlayerBullet.current.GetPooledObject(), enemy.transform.position);
            // With powerDamage on, one blaster shot costs 2, taking 4 down to 2.
            Assert.Equal(2f, enemy.health);

            // A gauss shot goes through: the next enemy it meets takes 2 less.
            LevelScene.Player.GetComponent<PlayerControls>().powerDamage = false;
            // Both enemies stand at x = 3, so a shot placed on the first can carry on to the
            // second.
            EnemyType1 first = LevelScene.Spawn(1, 3, 2), second = LevelScene.Spawn(1, 3, 5);
            Engine.Step();
            Shoot(ObjectPoolerPlayerGauss.current.GetPooledObject(), first.transform.position);
            Engine.Run(0.2f);
            Assert.False(first.gameObject.activeSelf);
            // The second enemy drops from 5 to 2, taking 3.
            Assert.Equal(2f, second.health);

            EnemyType1 rammer = LevelScene.Spawn(1, 0, 0.5f);
            Engine.Run(0.1f);
            Assert.False(rammer.gameObject.activeSelf);
            // A ram kills the enemy and leaves the shield at 0.76.
            Assert.Equal(0.76f, MiniBossTests.Shield(), 2);
        }

        [Fact]
        public void AFreezeShotSlowsAndFreezesTheShipOrWithTheWeaponBoostDestroysIt()
        {
            LevelScene.Play();
            EnemyType1 enemy = LevelScene.Spawn(2, -3, 4), slow = LevelScene.Spawn(1, 3, 4);
            Engine.Step();
            Shoot(ObjectPoolerPlayerFreeze.current.GetPooledObject(), enemy.transform.position);
            // A freeze shot on a type 2 enemy costs only 0.02 health and slows it to 1.96 without
            // freezing it.
            Assert.Equal(4.98f, enemy.health, 3);
            Assert.Equal(1.96f, enemy.movementSpeed, 3);
            Assert.False(enemy.isFrozen);

            Shoot(ObjectPoolerPlayerFreeze.current.GetPooledObject(), slow.transform.position);
            // The same shot fully freezes a type 1 enemy.
            Assert.True(slow.isFrozen);
            Assert.Equal("Frozen", Look(slow));
            Vector3 at = slow.transform.position;
            Engine.Run(9f);
            // The frozen ship stays exactly in place for 9 s, then thaws by 10.5 s and returns to
            // "Material0".
            Assert.Equal(at, slow.transform.position);
            Engine.Run(1.5f);
            Assert.False(slow.isFrozen);
            Assert.Equal("Material0", Look(slow));

            LevelScene.Player.GetComponent<PlayerControls>().powerWeapon = true;
            Shoot(ObjectPoolerPlayerFreeze.current.GetPooledObject(), slow.transform.position);
            Engine.Run(0.1f);
            // With powerWeapon on, a freeze shot destroys the ship instead.
            Assert.False(slow.gameObject.activeSelf);
        }

        [Fact]
        public void AFreezeShotThatKillsTheShipPaysOnceAndTheShipComesBackMoving()
        {
            LevelScene.Play();
            EnemyType1 enemy = LevelScene.Spawn(1, -3, 4);
            Engine.Step();
            // With the weapon boost, a freeze shot that kills the ship pays for it once.
            LevelScene.Player.GetComponent<PlayerControls>().powerWeapon = true;
            // Leaves the ship at 1 health, so the freeze shot finishes it.
            enemy.takeDamage(4);
            Shoot(ObjectPoolerPlayerFreeze.current.GetPooledObject(), enemy.transform.position);
            Engine.Run(0.1f);
            Assert.False(enemy.gameObject.activeSelf);
            // Only 100 points for the kill, not a double payout.
            Assert.Equal(100f, ScoreManager.current.score);

            // Without it, the ship such a shot killed comes back at its own speed, not frozen.
            LevelScene.Player.GetComponent<PlayerControls>().powerWeapon = false;
            // The pool returns the same instance; it is spawned again so the next kill happens
            // without the boost.
            Assert.Same(enemy, LevelScene.Spawn(1, -3, 4));
            Engine.Step();
            enemy.takeDamage(4);
            Shoot(ObjectPoolerPlayerFreeze.current.GetPooledObject(), enemy.transform.position);
            Engine.Run(0.1f);
            Assert.Same(enemy, LevelScene.Spawn(1, 3, 4));
            Engine.Run(1f);
            // After respawning at (3,4) it moves at its own speed of 0.2, not frozen or slowed.
            Assert.Equal(0.2f, enemy.movementSpeed);
            Assert.True(Vector3.Distance(new Vector3(3, 4, 0), enemy.transform.position) > 0.1f);
        }

        [Fact]
        public void ASweeperAtAnEdgeTurnsBackAcrossTheScreen()
        {
            LevelScene.Play();
            // A type 3 sweeper starting at x = 3 near the edge should turn and be back below x = 2
            // within 0.8 s.
            EnemyType1 sweeper = LevelScene.Spawn(3, 3, 0);
            Engine.Run(0.8f);
            Assert.True(sweeper.transform.position.x < 2, sweeper.transform.position.ToString());
        }

        [Fact]
        public void ADrifterKeepsInsideTheEdgesAndMovesAgainOnceItHasWaitedTheLongest()
        {
            LevelScene.Play();
            // The player waits at the bottom, out of the unit's way.
            LevelScene.Player.transform.position = new Vector3(0, -5, 0);
            // Setting timeToMove and maxTimeBetweenMoves directly gives a first move at once and a
            // wait of at most 3 s after it.
            var drifter = (EnemyType4)LevelScene.Spawn(4, 0, 3);
            drifter.timeToMove = 1;
            drifter.maxTimeBetweenMoves = 3;
            Engine.Run(0.1f);
            // Its first roll moved it; from now on the dice never come up.
            drifter.timeToMove = 1000000;
            var at = new System.Collections.Generic.List<Vector3>();
            for (int i = 0; i < 300; i++)
            {
                Engine.Step(0.02f);
                at.Add(drifter.transform.position);
                // Every step it must stay within |x| <= 2 and |y| <= 4.
                Assert.True(System.Math.Abs(at[i].x) <= 2 && System.Math.Abs(at[i].y) <= 4, at[i].ToString());
            }
            // Between steps 140 and 220 (2.8 s to 4.4 s) it has moved again after its wait, and
            // between 250 and 280 it is resting.
            Assert.True(Vector3.Distance(at[140], at[220]) > 1);
            Assert.True(Vector3.Distance(at[250], at[280]) < 0.1f);
        }

        [Fact]
        public void HardLevelsFillThePoolsFromTheHardPrefabsAndTheLevelPicksTheMaterial()
        {
            // Level 4 fills the pools from the hard prefabs (EnemyType52) and GameLevel3 picks
            // "Material2".
            PlayerPrefs.SetInt("selectedLevel", 4);
            LevelScene.Play(scene: "GameLevel3");
            EnemyType1 enemy = LevelScene.Spawn(5, 0, 4);
            Engine.Step();
            Assert.Equal("EnemyType52(Clone)", enemy.name);
            Assert.Equal("Material2", Look(enemy));

            PlayerPrefs.SetInt("selectedLevel", 3);
            LevelScene.Play();
            // With selectedLevel 3 the type 1 pool is filled from EnemyType11.
            Assert.Equal("EnemyType11(Clone)", LevelScene.Spawn(1, 0, 4).name);
        }

        [Fact]
        public void AKillSometimesDropsAPowerupWhereTheEnemyDied()
        {
            LevelScene.Play();
            Transform powerups = LevelScene.PowerupParent.transform;
            // Up to 100 kills, with x cycling from -3 to 3 through kill % 7 - 3; the first active
            // power-up must sit where its enemy died, and the test ends there.
            for (int kill = 0; kill < 100; kill++)
            {
                EnemyType1 enemy = LevelScene.Spawn(1, kill % 7 - 3, 4);
                Engine.Step();
                Vector3 at = enemy.transform.position;
                // 5 damage kills a type 1 enemy outright.
                enemy.takeDamage(5);
                Engine.Run(0.1f);
                for (int i = 0; i < powerups.childCount; i++)
                    if (powerups.GetChild(i).gameObject.activeSelf)
                    {
                        Assert.Equal(at, powerups.GetChild(i).position);
                        return;
                    }
            }
            Assert.Fail("no power-up in 100 kills");
        }
    }
}
