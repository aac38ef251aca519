/*
 * Gives each instance a fresh temporary folder and writes test input files into it, replacing
 * %DIR% with that folder's path. It runs DocumentDeployer.exe through mono from the directory
 * above the test binaries and captures the program's standard output. Tests build a scenario with
 * Scenario, call Run, and then check the exit code, Output or files read back with Read; Dispose
 * deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Norrevik.Tests
{
    /// <summary>
    /// Runs bin/DocumentDeployer.exe under Mono the way a user does, in a scratch folder of its own.
    /// </summary>
    public sealed class Deployer : IDisposable
    {
        /// <summary>
        /// The test binaries sit one level below the deployer's bin folder, so this parent
        /// directory becomes the process's working directory.
        /// </summary>
        public static readonly string BinPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public string Output;

        public Deployer()
        {
            Directory.CreateDirectory(Folder);
        }

        public string Write(string name, string text)
        {
            string path = Path.Combine(Folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The %DIR% token lets scenario text name absolute paths inside the scratch folder.
            File.WriteAllText(path, text.Replace("%DIR%", Folder));
            return path;
        }

        public string Scenario(string actionDefinitions, string runs, string head = "")
        {
            return Write("scenario.xml", "<ScenarioDefinition>" + head + "<ActionDefinitions>" + actionDefinitions
                + "</ActionDefinitions><Runs>" + runs + "</Runs></ScenarioDefinition>");
        }

        public int Run(params string[] args)
        {
            // Every argument is wrapped in double quotes and joined with spaces, so Run("a b",
            // "-vars") passes DocumentDeployer.exe "a b" "-vars"; with no arguments only the
            // executable name is passed.
            ProcessStartInfo startInfo = new ProcessStartInfo("mono", "DocumentDeployer.exe" + (args.Length > 0 ? " \"" + string.Join("\" \"", args) + "\"" : ""));
            startInfo.WorkingDirectory = BinPath;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(startInfo))
            {
                // All output is read before WaitForExit so the child cannot block on a full output
                // pipe.
                Output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        public string Read(string name)
        {
            return File.ReadAllText(Path.Combine(Folder, name));
        }

        public void Dispose()
        {
            // The delete is recursive because tests write nested files such as copy/ or Expense/
            // below Folder.
            Directory.Delete(Folder, true);
        }
    }
}
