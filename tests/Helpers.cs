using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A fresh scene and save folder for each test, played through the example's commands.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "fly-fishing-tests", Guid.NewGuid().ToString("N"));
        protected Game game;
        protected PlayerController pc => game.Player;

        protected GameTest()
        {
            Directory.CreateDirectory(dataPath);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        }

        /// <summary>Starts the game and runs its first frame (Start).</summary>
        protected void Start(bool android = false, int width = 1280, int height = 720)
        {
            game = new Game(android, width, height);
            game.Tick();
        }

        protected string Run(string command) => game.Execute(command);
        protected void Tick(int frames = 1) => game.Tick(frames);
        protected string Get(string obj, string member) => Run("get \"" + obj + "\" " + member).Split(" = ", 2)[1];
        protected GameObject Find(string path) => Game.Find(path);

        /// <summary>Holds a key for some frames, then lets it go.</summary>
        protected void Hold(string key, int frames)
        {
            Run("key " + key);
            Tick(frames);
            Run("release " + key);
        }

        /// <summary>Ticks until the condition holds, failing after the given number of frames.</summary>
        protected void TickUntil(Func<bool> condition, int maxFrames, string what)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return;
                Tick();
            }
            Assert.True(condition(), "timed out waiting for " + what);
        }

        /// <summary>Past the title into play on a map (the tutorial counted as done).</summary>
        protected void EnterLevel(string level, int exp = 100)
        {
            pc.completedTutorial = true;
            pc.exp = exp;
            Run("call Player ChangeGUIState 20");
            Tick(12);
            Run("call Player SwitchToLevel " + level);
            Tick();
        }

        /// <summary>The fish swimming in the active map.</summary>
        protected static List<LiveFish> Fish() =>
            Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<LiveFish>()).Where(f => f != null).ToList();

        protected void Mouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        public void Dispose()
        {
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }
    }
}
