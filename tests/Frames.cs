using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyGame.Tests
{
    /// <summary>Runs the engine's frames as the host does.</summary>
    public static class Frames
    {
        public static void Until(Func<bool> done, double seconds = 10)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < seconds)
            {
                Engine.Frame();
                Thread.Sleep(2);
            }
            Assert.True(done(), "timed out after " + seconds + " s");
        }

        public static void Run(int count)
        {
            for (int i = 0; i < count; i++) Engine.Frame();
        }
    }
}
