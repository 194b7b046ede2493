/*
 * Gives each test an isolated game. The constructor makes a unique temporary save folder, points
 * the engine's persistent data path at it and its Resources path at the repository, and resets the
 * engine. Start, Type and The then drive the scene, and Dispose resets again and deletes the
 * folder.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test: a fresh save folder, a reset engine, then the scene the player builds.
    public abstract class Play : IDisposable
    {
        protected readonly string SaveFolder;
        protected readonly StringWriter Output = new StringWriter();

        protected Play()
        {
            SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(SaveFolder);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", SaveFolder);
            Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", Path.Combine(RepoRoot(), "Resources"));
            Engine.Reset();
        }

        static string RepoRoot([CallerFilePath] string here = "")
        {
            // CallerFilePath supplies this source file's path, so two levels up from its directory
            // is the repository root.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", ".."));
        }

        protected void Start(string scene, float seconds = 0.1f)
        {
            Scenes.Load(scene);
            Engine.Run(seconds);
        }

        // Runs typed commands as the player takes them; returns what they printed.
        protected string Type(params string[] lines)
        {
            var commands = new Commands(Output);
            // Output keeps growing across calls, and the start offset makes the result hold only
            // these lines' text.
            int from = Output.ToString().Length;
            foreach (string line in lines) commands.Execute(line);
            return Output.ToString().Substring(from);
        }

        protected static T The<T>(string path) where T : Component
        {
            return Commands.Find(path).GetComponent<T>();
        }

        public void Dispose()
        {
            Engine.Reset();
            // A folder that cannot be deleted is left in the temp directory instead of failing the
            // test.
            try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
        }
    }
}
