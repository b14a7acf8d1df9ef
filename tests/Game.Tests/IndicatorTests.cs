using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class IndicatorTests : EngineTest
    {
        // The arrows that show toward the enemy.
        static System.Collections.Generic.List<GameObject> Arrows(EnemyType1 enemy) => EnemyIndicator.current.indicatorsList.FindAll(i =>
            i.activeSelf && i.GetComponent<Indicator>().TargetTransform == enemy.transform && i.GetComponent<SpriteRenderer>().color.a > 0);

        [Fact]
        public void AnArrowByTheShipPointsAtAnOffScreenEnemyAndGoesWhenItComesIntoViewOrDies()
        {
            LevelScene.Play();
            EnemyType1 enemy = LevelScene.Spawn(3, 0, 20);
            Engine.Run(0.5f);
            Assert.NotEmpty(Arrows(enemy));
            Vector3 ship = LevelScene.Player.transform.position, toEnemy = Vector3.Normalize(enemy.transform.position - ship);
            Assert.All(Arrows(enemy), arrow => Assert.True(Vector3.Distance(ship + toEnemy, arrow.transform.position) < 0.01f));
            Indicator indicator = Arrows(enemy)[0].GetComponent<Indicator>();
            for (int i = 0; i < 20 && !indicator.IsVisibleToCamera(enemy.transform); i++) Engine.Run(0.5f);
            Engine.Step();
            Assert.True(indicator.IsVisibleToCamera(enemy.transform));
            Assert.Empty(Arrows(enemy));

            EnemyType1 other = LevelScene.Spawn(3, 0, -20);
            Engine.Run(0.5f);
            Assert.NotEmpty(Arrows(other));
            other.takeDamage(10);
            Engine.Run(0.1f);
            Assert.Empty(Arrows(other));
        }
    }
}
