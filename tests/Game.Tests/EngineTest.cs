using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The engine is static: each test starts from an empty one, and fails if a script threw.
    public abstract class EngineTest : IDisposable
    {
        readonly StringWriter errors = new StringWriter();

        protected EngineTest()
        {
            Engine.Reset();
            UnityEngine.Random.InitState(1);
            Console.SetError(errors);
        }

        public void Dispose()
        {
            Engine.Reset();
            Assert.True(errors.ToString() == "", errors.ToString());
        }
    }
}
