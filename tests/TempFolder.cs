/*
 * Runs an action with a fresh, randomly named temp folder as the current directory. Afterwards it
 * restores the previous directory and deletes the folder, even if the action throws.
 */
using System;
using System.IO;
using Xunit;

// カレントフォルダを変えるテストは同時に走らせない
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelfDecombine.Tests
{
    static class TempFolder
    {
        /// <summary>空の一時フォルダをカレントフォルダにして action を実行します。</summary>
        public static void Run(Action action)
        {
            string previous = Directory.GetCurrentDirectory();
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            try
            {
                action();
            }
            finally
            {
                // Every test in the assembly shares the current directory, so it must be restored
                // for the next test.
                Directory.SetCurrentDirectory(previous);
                Directory.Delete(folder, true);
            }
        }
    }
}
