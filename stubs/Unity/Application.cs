// Stand-in for the Unity engine (Application): where saves go, the platform, and scene loads,
// which the host carries out through EngineHost.sceneLoader. Quitting is recorded for the host
// (EngineHost.Quit); screenshots do nothing on this host.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The save folder: the GAME_DATA_PATH setting, else a folder in the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.Chinese; }
        }

        public static void LoadLevel(string name)
        {
            EngineHost.LoadScene(name);
        }

        public static void Quit()
        {
            EngineHost.Quit();
        }

        public static void CaptureScreenshot(string filename)
        {
        }
    }
}
