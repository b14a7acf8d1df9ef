using System;
using UnityEngine;

namespace Game.Tests
{
    // The engine is static: each test starts from an empty one.
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            Engine.Reset();
            UnityEngine.Random.InitState(1);
        }

        public void Dispose()
        {
            Engine.Reset();
        }
    }
}
