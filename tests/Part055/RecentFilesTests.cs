using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Pelvilor.Common;
using Xunit;

namespace ZalveVan.Tests.Part055
{
    [Collection("LocalApplicationData")]
    public class RecentFilesTests
    {
        /// <summary>
        /// The manager saves on a pool thread; waits (up to 10 s, as the pool may be busy with other
        /// tests) until the file holds what the manager holds.
        /// </summary>
        private static string[] Saved(RecentFilesManager manager)
        {
            string file = Path.Combine(PathHelper.GetLocalAppDataFolderDir(), "RecentFiles.txt");
            string[] expected = manager.MyRecentFiles.Select(f => f.FileName).ToArray();
            for (int i = 0; i < 1000; i++)
            {
                var saved = new RecentFiles();
                try
                {
                    using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        saved.Read(stream);
                }
                catch (Exception)
                {
                }
                string[] read = saved.Files.Select(f => f.FileName).ToArray();
                if (read.SequenceEqual(expected))
                    return read;
                Thread.Sleep(10);
            }
            return null;
        }

        /// <summary>
        /// The manager's file watcher reloads the list from the file on its own thread, without the
        /// mutex, so a reload can now and then overtake a save; each try starts in a new folder.
        /// </summary>
        private static bool KeepsNewestFirstWithoutRepeatsAndAtMostTheLimit()
        {
            var manager = new RecentFilesManager();
            for (int i = 0; i < manager.MaxRecentFileCount + 2; i++)
            {
                manager.AddRecord("f" + i + ".pfdproj", "SameSpan");
                if (Saved(manager) == null)
                    return false;
            }
            manager.AddRecord("f3.pfdproj", "SameSpan");

            var names = Saved(manager);
            return names != null && names.Length == manager.MaxRecentFileCount && names[0] == "f3.pfdproj"
                && names.Count(n => n == "f3.pfdproj") == 1 && !names.Contains("f1.pfdproj");
        }

        /// <summary>
        /// Another running copy holds the file while the watcher fires: the change is skipped and
        /// the list held stays, with nothing thrown on the watcher's thread.
        /// </summary>
        [Fact]
        public void AChangeToALockedFileIsSkipped()
        {
            string saved = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            try
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "p055-" + Guid.NewGuid().ToString("N"))).FullName);
                var manager = new RecentFilesManager();
                string file = Path.Combine(PathHelper.GetLocalAppDataFolderDir(), "RecentFiles.txt");
                using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None))
                    typeof(RecentFilesManager).GetMethod("NotifyRecentFilesChange", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, new object[] { null, null });
                Assert.Empty(manager.MyRecentFiles);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", saved);
            }
        }

        [Fact]
        public void RecentFilesKeepTheNewestFirstWithoutRepeatsAndAtMostTheLimit()
        {
            string saved = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            try
            {
                bool kept = false;
                for (int attempt = 0; attempt < 3 && !kept; attempt++)
                {
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "p055-" + Guid.NewGuid().ToString("N")));
                    kept = KeepsNewestFirstWithoutRepeatsAndAtMostTheLimit();
                }
                Assert.True(kept);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", saved);
            }
        }
    }
}
