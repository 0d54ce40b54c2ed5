// Stand-in for UnityEngine.Application: a desktop platform, the data folders, Quit (ends the run), OpenURL (prints
// the address) and scene loading, which EngineLoop carries out with the builders the host registered.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public static class Application
    {
        private static string dataFolder;

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        /// <summary>The folder named by PROGRAM_DATA, else one under the user's home; tests set their own.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataFolder == null)
                {
                    string env = Environment.GetEnvironmentVariable("PROGRAM_DATA");
                    dataFolder = string.IsNullOrEmpty(env)
                        ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".program-data")
                        : env;
                }
                Directory.CreateDirectory(dataFolder);
                return dataFolder;
            }
            set { dataFolder = value; }
        }

        public static string dataPath { get { return persistentDataPath; } }

        public static string loadedLevelName { get { return EngineLoop.LoadedScene; } }
        public static int loadedLevel { get { return EngineLoop.SceneIndex(EngineLoop.LoadedScene); } }

        public static void LoadLevel(string name) { EngineLoop.RequestScene(name); }
        public static void LoadLevel(int index) { EngineLoop.RequestScene(EngineLoop.SceneName(index)); }

        public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(name); }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            EngineLoop.QuitRequested = true;
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    /// <summary>A scene loading in the background: its progress climbs to 0.9 over frames; the scene is made at the end
    /// of a frame once allowSceneActivation is set, and then it is done.</summary>
    public class AsyncOperation : YieldInstruction, IWaitable
    {
        private readonly string scene;
        private float progressValue;
        private bool done;
        public bool allowSceneActivation = true;

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
            EngineLoop.Track(this);
        }

        public float progress { get { return done ? 1f : progressValue; } }
        public bool isDone { get { return done; } }
        bool IWaitable.IsDone { get { return done; } }

        /// <summary>One frame of loading; true once the operation has finished.</summary>
        internal bool Step()
        {
            if (progressValue < 0.9f)
            {
                progressValue = Mathf.Min(0.9f, progressValue + 0.3f);
                return false;
            }
            if (!allowSceneActivation) return false;
            done = true;
            EngineLoop.RequestScene(scene);
            return true;
        }
    }
}
