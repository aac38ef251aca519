// Stand-in for the CabLib cabinet library, which no package registry serves. It does the real
// work by running Debian's gcab, and holds only the members this project calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace CabLib
{
    internal static class Gcab
    {
        /// <summary>
        /// Runs gcab in the given folder and throws with its error output when it fails.
        /// </summary>
        internal static void Run(string workingFolder, List<string> arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("gcab");
            foreach (string argument in arguments)
                startInfo.Arguments += "\"" + argument + "\" ";
            startInfo.WorkingDirectory = workingFolder;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;

            using (Process process = Process.Start(startInfo))
            {
                process.StandardOutput.ReadToEnd();
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new IOException("gcab failed: " + errors);
            }
        }
    }

    public class Extract
    {
        /// <summary>
        /// Extracts every file of the cabinet into the folder, which is created when missing.
        /// </summary>
        public void ExtractFile(string cabinetPath, string targetFolder)
        {
            Directory.CreateDirectory(targetFolder);
            Gcab.Run(targetFolder, new List<string> { "-x", "-C", Path.GetFullPath(targetFolder), Path.GetFullPath(cabinetPath) });
        }
    }

    public class Compress
    {
        /// <summary>
        /// Puts every file under the folder that matches the filter (all files when empty) into
        /// one cabinet, with paths relative to the folder; the cabinet's folder is created when
        /// missing. Cabinets are never split.
        /// </summary>
        public void CompressFolder(string folder, string cabinetPath, string filter, int splitSize)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            List<string> arguments = new List<string> { "-c", Path.GetFullPath(cabinetPath) };
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(cabinetPath)));

            foreach (string file in Directory.GetFiles(root, string.IsNullOrEmpty(filter) ? "*" : filter, SearchOption.AllDirectories))
                arguments.Add(file.Substring(root.Length));

            Gcab.Run(root, arguments);
        }
    }
}
