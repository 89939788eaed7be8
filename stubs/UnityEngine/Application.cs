// Stand-in for Unity's Application: persistentDataPath is a folder Program in the local application data; the host and tests may set it.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(path); return path; }
            set { path = value; }
        }
    }
}
