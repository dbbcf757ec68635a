using System;
using System.IO;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using CI.Common;
using PrideZa.ConnectionChecks.Service;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class ConnectionDataContractStorageTests
    {
        [Fact]
        public void SavedProjectData_LoadsBackFromTheModellerFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "Part026_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, DefaultFileNames.ModelerDataDirectory));
            try
            {
                var data = new ConDataContract { Version = 3, Token = "t" };
                var conn = new ConnData();
                conn.Beams.Add(1, new BeamData { Id = 1, Name = "C1", IsBearing = true });
                data.Connections.Add(5, conn);

                ConnectionDataContractStorage.Save(dir, data);
                var loaded = ConnectionDataContractStorage.Load(dir);

                Assert.True(File.Exists(Path.Combine(dir, DefaultFileNames.ModelerDataDirectory, "Data.wsCon")));
                Assert.Equal(3, loaded.Version);
                Assert.Equal("C1", loaded.Connections[5].Beams[1].Name);
                Assert.True(loaded.Connections[5].Beams[1].IsBearing);
                Assert.Throws<FileNotFoundException>(() => ConnectionDataContractStorage.Load(Path.Combine(dir, "none")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
