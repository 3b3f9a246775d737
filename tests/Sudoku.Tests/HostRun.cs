using System;
using System.Diagnostics;
using System.IO;

namespace Sudoku.Tests
{
    /// <summary>
    /// Starts the host in a process of its own, as a player starts the game, with its own data folder:
    /// the game keeps its state in statics, so every start needs a fresh process.
    /// </summary>
    public sealed class HostRun : IDisposable
    {
        public string DataPath { get; } = Path.Combine(Path.GetTempPath(), "sudoku-test-" + Guid.NewGuid().ToString("N"));

        public HostRun() => Directory.CreateDirectory(DataPath);

        /// <summary>Runs the host on these commands (one a line) and returns what it printed.</summary>
        public string Run(params string[] commands)
        {
            var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = System.Text.Encoding.UTF8,
            };
            info.Environment["UNITY_PERSISTENT_DATA_PATH"] = DataPath;
            using var process = Process.Start(info);
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            if (!process.WaitForExit(120000)) process.Kill();
            return output;
        }

        /// <summary>The text of a file that the game saved with IOManager.</summary>
        public string Saved(string name)
        {
            string file = Path.Combine(DataPath, "Sudoku", "Text", name + ".json");
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        public void Dispose() => Directory.Delete(DataPath, true);
    }
}
