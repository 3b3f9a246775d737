using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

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

        /// <summary>A new player's first start: the privacy prompt agreed, then the home screen loaded.</summary>
        public static readonly string[] Agree = { "wait 500", "click AgreeBtn", "wait 3500" };

        /// <summary>Commands and lists of commands joined in order.</summary>
        public static string[] Cmds(params object[] parts) =>
            parts.SelectMany(p => p is string s ? new[] { s } : (IEnumerable<string>)p).ToArray();

        /// <summary>The blocks that `show` printed for objects of this name, in order.</summary>
        public static List<string> Shown(string screen, string name) =>
            Regex.Matches(screen, "^" + Regex.Escape(name) + "(?: .*)?\\n(?:  .*\\n)*", RegexOptions.Multiline).Select(m => m.Value).ToList();

        /// <summary>The exception lines on the standard error of the last run.</summary>
        public List<string> Thrown { get; private set; }

        /// <summary>Runs the host on these commands (one a line) and returns what it printed. An exception on its standard error
        /// fails the test, but for MissingReferenceException, which Unity's console shows too.</summary>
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
            var errors = new List<string>();
            process.ErrorDataReceived += (s, e) => { lock (errors) if (e.Data != null) errors.Add(e.Data); };
            process.BeginErrorReadLine();
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            if (!process.WaitForExit(120000)) process.Kill();
            process.WaitForExit();
            Thrown = errors.Where(l => Regex.IsMatch(l, "[\\w.]*Exception\\b(?![(.])")).ToList();
            var thrown = Thrown.Where(l => !l.Contains("MissingReferenceException")).ToList();
            Assert.True(thrown.Count == 0, "The host threw:\n" + string.Join("\n", thrown));
            return output;
        }

        /// <summary>The text of a file that the game saved with IOManager.</summary>
        public string Saved(string name)
        {
            string file = Path.Combine(DataPath, "Sudoku", "Text", name + ".json");
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        /// <summary>The text of a shipped level file, e.g. "Simple_1".</summary>
        public static string Level(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Level", name + ".json"));

        /// <summary>The clicks that fill every empty cell of a board (a level file or a save) with its answer.</summary>
        public static IEnumerable<string> FillAnswers(string board) =>
            Regex.Matches(board, "\"x\":(\\d),\"y\":(\\d),\"value\":(\\d),\"isFill\":false").SelectMany(m => new[] {
                "click Grid/GridItem(Clone)[" + (int.Parse(m.Groups[2].Value) * 9 + int.Parse(m.Groups[1].Value)) + "]",
                "click NumberItem(Clone)[" + (int.Parse(m.Groups[3].Value) - 1) + "]/Number" });

        public void Dispose() => Directory.Delete(DataPath, true);
    }
}
