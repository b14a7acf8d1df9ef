/*
 * Checks the arrows that EnemyIndicator.current keeps for off-screen enemies: where they sit, when
 * they hide, how their pool reuses them and how dead enemies leave its enemy list. Enemies come
 * from LevelScene.Spawn, and each test kills one with takeDamage(10).
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class IndicatorTests : EngineTest
    {
        // The arrows that show toward the enemy.
        static System.Collections.Generic.List<GameObject> Arrows(EnemyType1 enemy) => EnemyIndicator.current.indicatorsList.FindAll(i =>
            i.activeSelf && i.GetComponent<Indicator>().TargetTransform == enemy.transform && i.GetComponent<SpriteRenderer>().color.a > 0);

        // The arrow that the indicator manager keeps for the enemy, by the enemy's ID.
        static GameObject Arrow(EnemyType1 enemy) => EnemyIndicator.current.indicatorsList.Find(i =>
            i.activeSelf && i.GetComponent<Indicator>().TargetID == enemy.ID && i.GetComponent<Indicator>().TargetTransform == enemy.transform);

        [Fact]
        public void AnArrowByTheShipPointsAtAnOffScreenEnemyAndGoesWhenItComesIntoViewOrDies()
        {
            LevelScene.Play();
            EnemyType1 enemy = LevelScene.Spawn(3, 0, 20);
            Engine.Run(0.5f);
            Assert.NotEmpty(Arrows(enemy));
            // Each visible arrow is expected one unit from the ship along the direction to the
            // enemy, to within 0.01.
            Vector3 ship = LevelScene.Player.transform.position, toEnemy = Vector3.Normalize(enemy.transform.position - ship);
            Assert.All(Arrows(enemy), arrow => Assert.True(Vector3.Distance(ship + toEnemy, arrow.transform.position) < 0.01f));
            Indicator indicator = Arrows(enemy)[0].GetComponent<Indicator>();
            // Waits at most 20 half-second runs, or ten seconds, for the enemy to come into view.
            // One more Step then lets the indicators update before the checks.
            for (int i = 0; i < 20 && !indicator.IsVisibleToCamera(enemy.transform); i++) Engine.Run(0.5f);
            Engine.Step();
            Assert.True(indicator.IsVisibleToCamera(enemy.transform));
            Assert.Empty(Arrows(enemy));

            EnemyType1 other = LevelScene.Spawn(3, 0, -20);
            Engine.Run(0.5f);
            Assert.NotEmpty(Arrows(other));
            // A takeDamage(10) kills the enemy, and its arrows must be gone within 0.1 s.
            other.takeDamage(10);
            Engine.Run(0.1f);
            Assert.Empty(Arrows(other));
        }

        [Fact]
        public void ADeadEnemysArrowGoesBackToThePoolAndNoNewEnemyTakesALiveOnesID()
        {
            LevelScene.Play();
            // Three type-3 enemies, off screen at y 20, each get an arrow on the first step.
            EnemyType1 first = LevelScene.Spawn(3, -5, 20), second = LevelScene.Spawn(3, 0, 20), third = LevelScene.Spawn(3, 5, 20);
            Engine.Step();
            GameObject arrow = Arrow(first);
            first.takeDamage(10);
            Engine.Run(0.1f);
            Assert.False(arrow.activeSelf);
            // The fourth enemy must get the dead first enemy's arrow object back from the pool and
            // not a new one. After the fifth dies, each survivor must still have an arrow matching
            // both its ID and its transform.
            EnemyType1 fourth = LevelScene.Spawn(4, -5, -20), fifth = LevelScene.Spawn(4, 5, -20);
            Engine.Step();
            Assert.Same(arrow, Arrow(fourth));
            fifth.takeDamage(10);
            Engine.Run(0.1f);
            Assert.All(new[] { second, third, fourth }, enemy => Assert.NotNull(Arrow(enemy)));
        }

        [Fact]
        public void ADeadEnemyListedTwiceInARowLeavesTheEnemyList()
        {
            // A pool of one ship: it is listed as the pool makes it and again as it spawns.
            MiniBossTests.StartLevel("GameLevel1", "Planet Tutorial", () =>
            {
                // The callback shrinks the type-1 enemy pool to a single ship.
                MiniBossTests.NoEnemyShips();
                GameObject.Find("Pooled enemies").GetComponent<ObjectPoolerEnemyType1>().pooledAmount = 1;
            });
            EnemyType1 enemy = LevelScene.Spawn(1, 0, 20);
            Engine.Step();
            enemy.takeDamage(10);
            Engine.Run(0.1f);
            // The one ship is listed twice, so its death must remove every entry for it.
            Assert.DoesNotContain(enemy.transform, EnemyIndicator.current.enemiesList);
        }
    }
}
