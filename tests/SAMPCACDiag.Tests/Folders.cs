using System;
using System.IO;

namespace SAMPCACDiag.Tests
{
    static class Folders
    {
        // A new folder holding the given files, each with its name as content; no trailing separator.
        public static string Make(params string[] files)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            foreach (string file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, file)));
                File.WriteAllText(Path.Combine(folder, file), file);
            }
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
