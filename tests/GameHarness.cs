using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CALBERA;
using Highscores2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game.Tests
{
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameHarness> { }

    /// <summary>
    /// One real Game1 for the whole run, its scores kept in a folder of the run's own, driven
    /// over real frames with keys held down through MonoGame's keyboard.
    /// </summary>
    public class GameHarness : IDisposable
    {
        public readonly Game1 Game;
        readonly List<Keys> keys = new List<Keys>();

        public GameHarness()
        {
            Storage.Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
            Game = new Game1();
            Game.RunOneFrame();
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { keys });
        }

        public ScreenManager Screens => Game1.screenManager;

        public GameScreen Top => Screens.GetScreens().Last();

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.Tick();
        }

        /// <summary>Holds the keys down for the given frames, then lets go for one.</summary>
        public void Hold(int frames, params Keys[] held)
        {
            keys.AddRange(held);
            Frames(frames);
            keys.Clear();
            Frames(1);
        }

        public void Press(params Keys[] pressed)
        {
            foreach (Keys key in pressed)
                Hold(1, key);
        }

        /// <summary>Runs frames until a screen of type T is on top and fully on.</summary>
        public T WaitFor<T>(int maxFrames = 600) where T : GameScreen
        {
            return (T)WaitFor(typeof(T), maxFrames);
        }

        public GameScreen WaitFor(Type type, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (type.IsInstanceOfType(Top) && Top.ScreenState == ScreenState.Active)
                    return Top;
                Frames(1);
            }
            throw new Xunit.Sdk.XunitException("waited for " + type.Name + ", top is " +
                string.Join(", ", Screens.GetScreens().Select(s => s.GetType().Name + ":" + s.ScreenState)));
        }

        /// <summary>Sets trial or full game, then starts over from the given screens.</summary>
        public void Start(bool trial, params GameScreen[] screens)
        {
            Start(trial, screens.Select(s => (Func<GameScreen>)(() => s)).ToArray());
        }

        /// <summary>As Start, for screens that read the trial setting when they are made.</summary>
        public void Start(bool trial, params Func<GameScreen>[] screens)
        {
            Guide.IsTrialMode = trial;
            Frames(1);
            foreach (GameScreen screen in Screens.GetScreens())
                Screens.RemoveScreen(screen);
            foreach (Func<GameScreen> screen in screens)
                Screens.AddScreen(screen(), PlayerIndex.One);
            Frames(1);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
