/*
 * Kills type 1 enemies in a played level to check ScoreManager's combo. The multiplier doubles per
 * kill up to a cap, its image shows the value, the score powerup raises the ladder, and a timeout
 * or a hit resets it. KillOne spawns through LevelScene.Spawn and gives the enemy one step to
 * start. Kill then deals 5 damage and runs 0.1 s so the score has updated before any assertion.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ScoreTests : EngineTest
    {
        static ScoreManager Score => ScoreManager.current;
        static Image Multi => GameObject.Find("MultiImage").GetComponent<Image>();

        static void Kill(EnemyType1 enemy)
        {
            // 5 damage is expected to kill a fresh type 1 enemy in one call.
            enemy.takeDamage(5);
            Engine.Run(0.1f);
        }

        // A fresh enemy from the type 1 pool, killed once it has started.
        static void KillOne()
        {
            EnemyType1 enemy = LevelScene.Spawn(1, -3, 4);
            Engine.Step();
            Kill(enemy);
        }

        [Fact]
        public void KillsInARowDoubleTheMultiplierUpToEightAndShowIt()
        {
            LevelScene.Play();
            KillOne();
            Assert.Equal(2, Score.comboMulti);
            Assert.Equal("x2", Multi.sprite.name);
            for (int i = 0; i < 4; i++) KillOne();
            // Each kill scores 100 times the multiplier before it doubles: 100, 200, 400, 800,
            // then 800 again at the cap of 8, for 2300 in all.
            Assert.Equal(100 + 200 + 400 + 800 + 800, Score.score);
            Assert.Equal("2300", GameObject.Find("Score").GetComponent<Text>().text);
            Assert.Equal(8, Score.comboMulti);
            Assert.Equal("x8", Multi.sprite.name);
            Assert.Equal(Color.white, Multi.color);
            Assert.Equal(5, Score.killStreak);
        }

        [Fact]
        public void WithTheScorePowerupTheLadderRunsFromTwoToSixteen()
        {
            LevelScene.Play();
            GameObject power = LevelScene.PowerupParent.transform.Find("ScoreMultiplier").gameObject;
            power.transform.position = LevelScene.Player.transform.position;
            power.SetActive(true);
            // Taking the powerup starts the multiplier at 2, so four kills score 200 + 400 + 800 +
            // 1600 = 3000 and end at 16.
            Engine.Step(0.02f);
            Assert.Equal(2, Score.comboMulti);
            for (int i = 0; i < 4; i++) KillOne();
            Assert.Equal(200 + 400 + 800 + 1600, Score.score);
            Assert.Equal(16, Score.comboMulti);
            Assert.Equal("x16", Multi.sprite.name);
        }

        [Fact]
        public void TwoScorePowerupsInARowHalveTheMultiplierOnceWhenTheyEnd()
        {
            LevelScene.Play();
            GameObject power = LevelScene.PowerupParent.transform.Find("ScoreMultiplier").gameObject;
            for (int i = 0; i < 2; i++)
            {
                power.transform.position = LevelScene.Player.transform.position;
                power.SetActive(true);
                // The powerup is taken twice, a second apart. 13 s later one kill gives 4, and
                // after 7 s more it drops to 2, halved once only.
                Engine.Run(1f);
            }
            Engine.Run(13f);
            KillOne();
            Assert.Equal(4, Score.comboMulti);
            Engine.Run(7f);
            Assert.Equal(2, Score.comboMulti);
        }

        [Fact]
        public void TenSecondsWithoutAKillOrAHitEndTheComboAndAnEnemyLosesWorthWithTime()
        {
            LevelScene.Play();
            // This enemy waits from the start. The first kill's combo times out between 9.5 s and
            // 10.1 s: the multiplier goes to 1, the image is cleared and the streak is 0, while
            // the best streak keeps 1. The waiting enemy is then worth 100 scaled by 0.95 twice,
            // at multiplier 1.
            EnemyType1 waiting = LevelScene.Spawn(1, 4, 6);
            KillOne();
            Engine.Run(9.5f);
            Assert.Equal(2, Score.comboMulti);
            Engine.Run(0.6f);
            Assert.Equal(1, Score.comboMulti);
            Assert.Equal(Color.clear, Multi.color);
            Assert.Equal(0, Score.killStreak);
            Assert.Equal(1, Score.highestKillStreak);
            Kill(waiting);
            Assert.Equal(100 + 100 * 0.95f * 0.95f, Score.score, 3);

            KillOne();
            Assert.Equal(4, Score.comboMulti);
            // An enemy bullet on the ship ends the combo just as the timeout does. The best streak
            // becomes 2, from the two kills since the reset.
            GameObject bullet = ObjectPoolerEnemyBullet.current.GetPooledObject();
            bullet.transform.position = LevelScene.Player.transform.position;
            bullet.SetActive(true);
            Engine.Step(0.02f);
            Assert.Equal(1, Score.comboMulti);
            Assert.Equal(0, Score.killStreak);
            Assert.Equal(2, Score.highestKillStreak);
        }
    }
}
