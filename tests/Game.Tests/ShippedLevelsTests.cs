using System;
using System.IO;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;
using static Game.Tests.Run;

namespace Game.Tests
{
    // Every level shipped in StreamingAssets/Levels, each started anew through the pause panel's Restart.
    public class ShippedLevelsTests
    {
        /// <summary>Starts each shipped level and hands on its number and what its start printed, its StartPanel open.</summary>
        private static void EachLevel(Action<Run, int, string> check)
        {
            // Assumes the files are numbered 1 to N with no gaps, since only their count is used.
            int levels = Directory.GetFiles(Path.Combine(Application.streamingAssetsPath, "Levels"), "level_*.txt").Length;
            // One run serves every level: Restart reloads whatever CurrentLevel names, so it is
            // set just before each restart.
            using (var run = Level(1))
                for (int level = 1; level <= levels; level++)
                {
                    Player.I.CurrentLevel = level;
                    check(run, level, run.Do("click ButtonPause", "click ButtonRestart", "click ButtonYes", "wait 2"));
                }
        }

        // A task met at the start is ticked for good (TasksPanel), so that the level may end before it is played.
        [Fact]
        public void NoShippedLevelStartsWithATaskMet()
        {
            EachLevel((run, level, said) =>
            {
                said += run.Do("click StartPanel/ButtonOk", "wait 2", "click StartMessage/ButtonOk", "wait 1");
                Assert.False(said.Contains("sound_task_completed"), "level " + level);
            });
        }

        // A string missing from Localization/string_table.csv shows as its key.
        [Fact]
        public void TheShippedLevelsStartPanelsAndHoverTitlesShowNoRawKey()
        {
            EachLevel((run, level, said) =>
            {
                string shown = run.Screen;
                run.Do("click StartPanel/ButtonOk", "wait 2", "click StartMessage/ButtonOk");
                var objects = ObjectsManager.I.objectsList.Select(o => o.transform.Path).ToList();
                for (int i = 0; i < objects.Count; i++)
                {
                    // One path can be shared by several objects; "#n" picks the nth of them in
                    // list order. For paths A, B, A this gives A#1, B#1, A#2.
                    string path = objects[i] + "#" + objects.Take(i + 1).Count(p => p == objects[i]);
                    run.Do("hover " + path, "wait 0.6");
                    shown += run.Screen;
                    run.Do("unhover " + path);
                }
                Assert.Contains("StartPanel/Text", shown);
                Assert.Contains("InfoPanel", shown);
                // Matches a quoted text that starts with a lowercase letter and holds an
                // underscore, such as `: "some_key"`, which is the shape of an untranslated key.
                Assert.DoesNotMatch(@": ""[a-z]\w*_\w*""", shown);
            });
        }
    }
}
