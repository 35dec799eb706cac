using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SuperScooter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SuperScooter.Tests
{
    //Runs a real Game1 one frame at a time, holding the keys that MonoGame's Keyboard reads
    public class GameDriver : IDisposable
    {
        public readonly Game1 Game;
        readonly List<Keys> keys;
        readonly string workingDirectory = Directory.GetCurrentDirectory();
        readonly string levelsFolder = Path.Combine(Path.GetTempPath(), "scooter-" + Guid.NewGuid());

        public GameDriver()
        {
            Game = new Game1();
            // Lets each RunOneFrame update straight away instead of pacing to a fixed step.
            Game.IsFixedTimeStep = false;
            // MonoGame's Keyboard reads its state from this private static list, so filling it is
            // holding the keys. This depends on that field name.
            keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The first frame runs the game's setup, so every test starts at the main menu.
            Frame();
        }

        //One frame with these keys held
        public void Frame(params Keys[] held)
        {
            // Keys not listed are released for this frame.
            keys.Clear();
            keys.AddRange(held);
            Game.RunOneFrame();
        }

        public void Frames(int count, params Keys[] held)
        {
            for (int i = 0; i < count; i++)
                Frame(held);
        }

        //Presses the keys and lets them go, once for each key
        public void Press(params Keys[] pressed)
        {
            foreach (Keys key in pressed)
            {
                Frame(key);
                // Releases the key so the next press counts as a new one.
                Frame();
            }
        }

        public T Get<T>(string field)
        {
            return Get<T>(Game, field);
        }

        public static T Get<T>(object owner, string field)
        {
            // Searches only the runtime type's own instance fields; a missing name throws.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        //Makes the game read its level files from a folder of the test's own, each level the given rows
        public void UseLevels(params string[] layouts)
        {
            Directory.CreateDirectory(Path.Combine(levelsFolder, "Content", "Levels"));
            for (int n = 1; n <= Game1.MAX_LEVEL; n++)
            {
                string levels = Path.Combine(levelsFolder, "Content", "Levels", "level" + n);
                // Levels past the last layout reuse it, so one layout fills every level.
                File.WriteAllText(levels + ".txt", layouts[Math.Min(n, layouts.Length) - 1]);
                // One-cell background and midground layers.
                File.WriteAllText(levels + "Background.txt", ".\n");
                File.WriteAllText(levels + "Midground.txt", ".\n");
            }
            // The game reads Content relative to the current directory, a process-wide setting,
            // which is why the tests run one at a time.
            Directory.SetCurrentDirectory(levelsFolder);
        }

        public void Dispose()
        {
            // Restored first so the folder is no longer current when it is deleted.
            Directory.SetCurrentDirectory(workingDirectory);
            if (Directory.Exists(levelsFolder))
                Directory.Delete(levelsFolder, true);
            // The key list is static; it is cleared so no key stays held into the next test.
            keys.Clear();
            Game.Dispose();
        }
    }
}
