/*
 * Plays Planet 1 through LevelScene and checks how waves move forward. Alive lists the active
 * enemies in the enemy pool, and Kill deals heavy damage to the enemies given and runs 0.1 s so
 * their deaths are processed. The first test checks the first wave's banner, enemy count and
 * progress bar, that the arena stays put while an enemy survives, and how it moves for wave 2. The
 * second test kills everything until the level is complete, then checks the saved score, streak,
 * time and the move to the map.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class WaveTests : EngineTest
    {
        static NewWave Wave => LevelScene.Manager.GetComponent<NewWave>();
        static string Banner => GameObject.Find("WaveText").GetComponent<Text>().text;

        static List<EnemyType1> Alive()
        {
            var alive = new List<EnemyType1>();
            Transform pool = GameObject.Find("Pooled enemies").transform;
            for (int i = 0; i < pool.childCount; i++)
                if (pool.GetChild(i).gameObject.activeSelf) alive.Add(pool.GetChild(i).GetComponent<EnemyType1>());
            return alive;
        }

        static void Kill(IEnumerable<EnemyType1> enemies)
        {
            foreach (EnemyType1 enemy in enemies) enemy.takeDamage(100);
            Engine.Run(0.1f);
        }

        [Fact]
        public void Planet1SpawnsItsFirstWaveAndOnceItIsClearedTheArenaMovesToTheNext()
        {
            LevelScene.Play("Planet 1");
            Engine.Run(2.5f);
            Assert.Equal("Wave 1 start", Banner);
            Assert.Equal(1f, GameObject.Find("WaveUI").GetComponent<CanvasGroup>().alpha);
            List<EnemyType1> wave1 = Alive();
            Assert.Equal(5, wave1.Count);
            Assert.All(wave1, e => Assert.Equal("EnemyType11(Clone)", e.name));
            // Five enemies out of a level total of 40 fill the bar to 0.125.
            Assert.Equal(5 / 40f, GameObject.Find("ProgressBar").GetComponent<Image>().fillAmount);

            Kill(wave1.GetRange(0, 4));
            // With one enemy left, even 10 s later the wave and camera have not moved on.
            Engine.Run(10f);
            Assert.Equal(1, Wave.currentWave);
            Assert.Equal(-10f, LevelScene.Camera.transform.position.z, 2);

            Kill(wave1.GetRange(4, 1));
            Engine.Run(5f);
            Assert.Equal(2, Wave.currentWave);
            Assert.Equal("Wave 2 start", Banner);
            Engine.Run(2f);
            // The arena moves 10 units down z: the camera goes from -10 to -20 and the player to
            // -10, and the edge colliders are rescaled to 0.6.
            Assert.Equal(-20f, LevelScene.Camera.transform.position.z, 1);
            Assert.Equal(-10f, LevelScene.Player.transform.position.z, 1);
            Assert.Equal(0.6f, GameObject.Find("ScreenEdgeColliders").transform.localScale.x, 2);
            Assert.Equal(5, Alive().FindAll(e => e.name == "EnemyType51(Clone)").Count);
        }

        [Fact]
        public void AfterTheLastWaveTheResultIsSavedAndTheMapLoads()
        {
            PlayerPrefs.SetInt("selectedLevel", 3);
            LevelScene.Play("Planet 1");
            // At most 120 rounds of 0.4 s plus a kill; the loop stops as soon as the level is
            // complete.
            for (int i = 0; i < 120 && !LevelScene.Manager.GetComponent<GameManager>().levelComplete; i++)
            {
                Engine.Run(0.4f);
                Kill(Alive());
            }
            Assert.Equal("Level complete!", Banner);
            Assert.Equal(1f, GameObject.Find("ProgressBar").GetComponent<Image>().fillAmount);
            // Expected score for 40 kills is 100 + 200 + 400 + 37 × 800 = 30300, with the first
            // three kills worth less than the rest.
            Assert.Equal(100 + 200 + 400 + 37 * 800, PlayerPrefs.GetInt("GameLevel1Score"));
            Assert.Equal(40, PlayerPrefs.GetInt("GameLevel1KillStreak"));
            Assert.InRange(PlayerPrefs.GetFloat("GameLevel1CompletionTime"), 5f, 15f);
            Engine.Run(7f);
            // The selectedLevel set at the start becomes currentLevel once the map loads, 7 s
            // after the level ends.
            Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));
            Assert.Equal("LoadingScreenMap", SceneManager.GetActiveScene().name);
        }
    }
}
