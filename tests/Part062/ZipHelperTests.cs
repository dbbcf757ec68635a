using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace ZalveVan.Tests.Part062
{
    public class ZipHelperTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        [Fact]
        public void ExportedProjectFoldersAreImportedOverExistingFiles()
        {
            string projects = Path.Combine(root, "projects");
            string hall = Path.Combine(projects, "Hall");
            string shed = Path.Combine(projects, "Shed");
            Directory.CreateDirectory(hall);
            Directory.CreateDirectory(shed);
            File.WriteAllText(Path.Combine(hall, "Hall.pfdproj"), "hall");
            File.WriteAllText(Path.Combine(shed, "roof.pfdp1"), "roof");
            string archive = Path.Combine(root, "export.zip");

            ZalveVan.ZipHelper.CompressDirectory(new List<string> { hall, shed }, archive);

            string target = Path.Combine(root, "other");
            Directory.CreateDirectory(Path.Combine(target, "Hall"));
            File.WriteAllText(Path.Combine(target, "Hall", "Hall.pfdproj"), "old");
            ZalveVan.ZipHelper.Decompress(archive, target, ZalveVan.ZipHelper.ExtractExistingFile.OverwriteSilently);

            Assert.Equal("hall", File.ReadAllText(Path.Combine(target, "Hall", "Hall.pfdproj")));
            Assert.Equal("roof", File.ReadAllText(Path.Combine(target, "Shed", "roof.pfdp1")));
        }

        [Fact]
        public void ProjectItemFilesArePackedFlatAndReadBackByName()
        {
            Directory.CreateDirectory(root);
            string info = Path.Combine(root, "project-item.info");
            string data = Path.Combine(root, "project-item.data");
            File.WriteAllText(info, "<info/>");
            File.WriteAllText(data, "<data/>");
            string item = Path.Combine(root, "item.pfdp1");

            ZalveVan.ZipHelper.Compress(new List<string> { info, data }, item);

            using (var reader = new ZalveVan.ZipReader(item))
            {
                using (var text = new StreamReader(reader.Read("project-item.data")))
                    Assert.Equal("<data/>", text.ReadToEnd());
                Assert.Throws<FileNotFoundException>(() => reader.Read("project-item.res"));
            }
        }
    }
}
