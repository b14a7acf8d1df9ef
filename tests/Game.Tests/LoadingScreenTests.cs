/*
 * Checks the loading-screen scenes through the test engine. Each case seeds PlayerPrefs, loads a
 * scene built by a lambda, and advances simulated time with Engine.Run or Engine.Step. It then
 * reads the active scene name or a Text component. The cases expect the loader scripts to switch
 * scenes after a fixed delay, the tip script to fill its Text from a fixed set, and the loading
 * text to cycle trailing dots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LoadingScreenTests : EngineTest
    {
        static string Scene() => SceneManager.GetActiveScene().name;

        /// <summary>
        /// The level choice is stored before the scene loads, so LoadLevel can read it when it
        /// starts. 1.6 seconds is past the 1.5-second switch that the per-screen test pins down, so
        /// the returned name is the scene LoadLevel opened.
        /// </summary>
        static string LevelLoadedFor(int selectedLevel)
        {
            PlayerPrefs.SetInt("selectedLevel", selectedLevel);
            Engine.Load("LoadingScreenGameLevel", () => new GameObject("Loader", typeof(LoadLevel)));
            Engine.Run(1.6f);
            return Scene();
        }

        [Fact]
        public void LevelLoadingScreenShowsATipAnimatesItsTextAndOpensTheChosenLevel()
        {
            PlayerPrefs.SetInt("selectedLevel", 7);
            Engine.Load("LoadingScreenGameLevel", () =>
            {
                new GameObject("Loader", typeof(LoadLevel));
                new GameObject("Tip", typeof(Text), typeof(LoadingScreenTips));
                new GameObject("loadingText", typeof(Text), typeof(LoadingText));
            });
            var loading = GameObject.Find("loadingText").GetComponent<Text>();
            // At 0.3 s the tip is already filled and the text has no dots yet. The checks at 0.8 s
            // and 1.3 s show one dot added per half second.
            Engine.Run(0.3f);
            Assert.False(string.IsNullOrEmpty(GameObject.Find("Tip").GetComponent<Text>().text));
            Assert.Equal("Loading", loading.text);
            Engine.Run(0.5f);
            Assert.Equal("Loading.", loading.text);
            Engine.Run(0.5f);
            Assert.Equal("Loading..", loading.text);
            // At 1.4 s the loader is still waiting. By 1.6 s, selectedLevel 7 has opened the
            // asteroid-field level.
            Engine.Run(0.1f);
            Assert.Equal("LoadingScreenGameLevel", Scene());
            Engine.Run(0.2f);
            Assert.Equal("GameLevel7AsteroidField", Scene());
        }

        [Fact]
        public void SelectedLevelPicksTheLevelAndAnythingElseFallsBackToLevelOne()
        {
            Assert.Equal("GameLevel3", LevelLoadedFor(3));
            Assert.Equal("GameLevel8Boss", LevelLoadedFor(8));
            // Zero is not a level number, so the loader falls back to level one.
            Assert.Equal("GameLevel1", LevelLoadedFor(0));
        }

        [Fact]
        public void EachLoadingScreenOpensItsSceneAfterOneAndAHalfSeconds()
        {
            var screens = new (Type script, string next)[]
            {
                (typeof(LoadShipSelect), "ShipSelection"), (typeof(LoadMap), "MapScreen"), (typeof(LoadTutorial), "GameLevelTutorial"),
                (typeof(LoadMenu), "MainMenu"), (typeof(LoadGameOver), "GameOver"),
            };
            foreach (var (script, next) in screens)
            {
                Engine.Load("LoadingScreen", () => new GameObject("Loader", script));
                // 1.45 s and then 1.6 s in total bracket the 1.5-second delay that every listed
                // loader script must keep.
                Engine.Run(1.45f);
                Assert.Equal("LoadingScreen", Scene());
                Engine.Run(0.15f);
                Assert.Equal(next, Scene());
            }
        }

        [Fact]
        public void EveryTipCanShowAndNoneIsBlank()
        {
            var seen = new HashSet<string>();
            // Each pass reloads the scene and takes one step, so the tip is chosen again. 300
            // reloads give every tip many chances to appear. Exactly 15 distinct texts must turn
            // up, and none of them may be null or empty.
            for (int i = 0; i < 300; i++)
            {
                Engine.Load("LoadingScreenMap", () => new GameObject("Tip", typeof(Text), typeof(LoadingScreenTips)));
                Engine.Step();
                seen.Add(GameObject.Find("Tip").GetComponent<Text>().text);
            }
            Assert.Equal(15, seen.Count);
            Assert.DoesNotContain(null, seen);
            Assert.DoesNotContain("", seen);
        }

        [Fact]
        public void LoadingTextStartsItsDotsOverAfterThreeDots()
        {
            Engine.Load("LoadingScreenMap", () => new GameObject("loadingText", typeof(Text), typeof(LoadingText)));
            var loading = GameObject.Find("loadingText").GetComponent<Text>();
            // 1.8 s covers three half-second ticks, so three dots show. Another 0.6 s passes the
            // fourth tick, which restarts with no dots.
            Engine.Run(1.8f);
            Assert.Equal("Loading...", loading.text);
            Engine.Run(0.6f);
            Assert.Equal("Loading", loading.text);
        }
    }
}
