using CnControls;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests : EngineTest
    {
        static void Drag(GameObject stick, float dx, float dy)
        {
            Vector3 centre = stick.transform.position;
            stick.GetComponent<SimpleJoystick>().OnDrag(new Vector2(centre.x + dx, centre.y + dy));
        }

        [Fact]
        public void StartScreenHoldsTimeUntilBothSticksAreTouched()
        {
            Engine.Load("GameLevel1", () => LevelScene.Build());
            Engine.Run(1f);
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
    }
}
