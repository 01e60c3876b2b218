// Stand-in for Unity's Application: frame-rate setting and the persistent data folder.
using System.IO;

namespace UnityEngine
{
    /// <summary>Application settings and paths.</summary>
    public static class Application
    {
        /// <summary>Requested frame rate (the host always runs 60 frames a second).</summary>
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The folder for saved data: Host.PersistentDataPath, created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Host.PersistentDataPath;
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
