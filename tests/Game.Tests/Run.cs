// A run of the program for a test: its own data folder, the host started as `dotnet run --project host` starts
// it, commands given as a player types them, and what the run printed.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Tests share static state (Console.Out, Application.persistentDataPath, Player.I,
    /// UnityEngine.Random), so the assembly turns off parallel tests; only one Run may be live at a
    /// time.
    /// </summary>
    public sealed class Run : IDisposable
    {
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// Captured before the constructor redirects Console.Out, so Dispose can put the real
        /// writer back.
        /// </summary>
        private readonly TextWriter console = Console.Out;
        /// <summary>A new profile's first Play: the opening comics, paged through to the map.</summary>
        public static readonly string[] ThroughComics =
        {
            "click ButtonPlay", "wait 4.5", "click ButtonNext", "wait 1", "click ButtonNext", "wait 1", "click ButtonNext", "wait 4"
        };

        public readonly string DataFolder;
        public readonly GameHost Host;

        /// <summary>Starts the program; a data folder of an earlier run makes this a new start of the same install.</summary>
        public Run(string dataFolder = null)
        {
            // A fresh folder per run, named with the Guid's 32 hex digits, so no run sees
            // another's saved profile unless it is handed that folder.
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "program-test-" + Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = DataFolder;
            Console.SetOut(output);
            // A fixed seed makes every run play out the same way.
            UnityEngine.Random.InitState(1);
            Host = GameHost.Start();
        }

        /// <summary>Runs the commands and returns what they printed.</summary>
        public string Do(params string[] commands)
        {
            // Offset into the shared buffer, so Do returns only what these commands printed.
            int start = output.GetStringBuilder().Length;
            foreach (string c in commands) Host.Execute(c);
            return output.ToString().Substring(start);
        }

        public string Screen { get { return GameHost.Screen(); } }

        /// <summary>A new profile that has reached the level plays it from the map, tutorials on or off, until its
        /// game time runs.</summary>
        public static Run Level(int level, bool tutorial = false)
        {
            var run = new Run();
            run.Do("type NameInput Anna", "click NewPlayerPanel/ButtonOk");
            Player.I.MaxAvailableLevel = Player.I.CurrentLevel = level;
            // Marks the opening comics as seen, so the Play below goes to the map without
            // ThroughComics.
            Player.I.comicsShowed[0] = 1;
            Player.I.TutorialEnabled = tutorial;
            run.Do("click ButtonPlay", "wait 5", "click ButtonPlay", "wait 9", "click StartPanel/ButtonOk", "wait 2",
                "click StartMessage/ButtonOk");
            return run;
        }

        /// <summary>How many lines of the screen are that line.</summary>
        public static int Count(string screen, string line)
        {
            // TrimEnd also drops a trailing '\r', so screens with CRLF line ends still match whole
            // lines.
            return System.Linq.Enumerable.Count(screen.Split('\n'), l => l.TrimEnd() == line);
        }

        public string Output { get { return output.ToString(); } }

        public void Dispose()
        {
            // Console comes back first, so a failing assert below still prints normally.
            Console.SetOut(console);
            // A test fails if the engine logged any error, even when all of its own asserts
            // passed.
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
