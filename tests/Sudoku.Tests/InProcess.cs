using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

namespace Sudoku.Tests
{
    /// <summary>
    /// Tests that run the game's code inside the test process share the engine's and the game's statics:
    /// they go into this collection, which runs one test at a time, with a data folder of their own.
    /// </summary>
    [CollectionDefinition("InProcess", DisableParallelization = true)]
    public class InProcessCollection
    {
        [ModuleInitializer]
        internal static void UseOwnDataFolder() => Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH",
            Path.Combine(Path.GetTempPath(), "sudoku-inprocess-" + Environment.ProcessId));
    }
}
