using System;
using System.IO;
using System.Linq;
using System.Threading;
using Pelvilor.Common;
using Xunit;

namespace ZalveVan.Tests.Part055
{
    [Collection("LocalApplicationData")]
    public class RecentFilesTests
    {
        /// <summary>
        /// The manager saves on a pool thread; waits until the file holds what the manager holds.
        /// </summary>
        private static string[] Saved(RecentFilesManager manager)
        {
            string file = Path.Combine(PathHelper.GetLocalAppDataFolderDir(), "RecentFiles.txt");
            string[] expected = manager.MyRecentFiles.Select(f => f.FileName).ToArray();
            for (int i = 0; i < 200; i++)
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

        [Fact]
        public void RecentFilesKeepTheNewestFirstWithoutRepeatsAndAtMostTheLimit()
        {
            string saved = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "p055-" + Guid.NewGuid().ToString("N")));
            try
            {
                var manager = new RecentFilesManager();
                for (int i = 0; i < manager.MaxRecentFileCount + 2; i++)
                {
                    manager.AddRecord("f" + i + ".pfdproj", "SameSpan");
                    Assert.NotNull(Saved(manager));
                }
                manager.AddRecord("f3.pfdproj", "SameSpan");

                var names = Saved(manager);
                Assert.NotNull(names);
                Assert.Equal(manager.MaxRecentFileCount, names.Length);
                Assert.Equal("f3.pfdproj", names[0]);
                Assert.Single(names, "f3.pfdproj");
                Assert.DoesNotContain("f1.pfdproj", names);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", saved);
            }
        }
    }
}
