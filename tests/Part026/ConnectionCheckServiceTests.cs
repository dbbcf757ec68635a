using System;
using System.IO;
using System.IO.Compression;
using ConModeler.Data;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.ConnectionChecks.Service;
using PrideZa.Diagnostics;
using PrideZa.Public;
using SyneLin.Common;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class ConnectionCheckServiceTests
    {
        [Fact]
        public void OpenFile_ExtractsTheProject_GivesItsConnectionsWorkingThere_AndDisposeDeletesIt()
        {
            string dir = Path.Combine(Path.GetTempPath(), "Part026_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string projectFile = Path.Combine(dir, "project.ideaCon");
            try
            {
                var data = new ConDataContract();
                data.ProjectData.Name = "Hall";
                var connection = new ConnData();
                connection.Header.ConnectionID = Guid.NewGuid();
                connection.Header.Name = "CON2";
                data.Connections[2] = connection;
                using (ZipArchive zip = ZipFile.Open(projectFile, ZipArchiveMode.Create))
                using (Stream entry = zip.CreateEntry("ModelerData/Data.wsCon").Open())
                {
                    DataSerializer<ConDataContract>.WriteXML(entry, data);
                }

                ConnectionCheckService.Initialize();
                var service = new ConnectionCheckService(IdeaDiagnostics.GetLogger("tests.connectioncheckservice"));
                service.OpenFile(projectFile);
                IConnectionInProject opened = service.GetConnection(2);

                Assert.Equal("CON2", opened.GetPersitentData().DataWs.HeaderData.Name);
                Assert.Equal(service.TempDir, opened.GetPersitentData().ProjectPathRoot);
                Assert.Same(opened, service.GetConnection(2));
                ConProjectInfo info = ((ConnectionProject)service.ConnectionProject).GetProjectInfo();
                Assert.Equal("Hall", info.Name);
                Assert.Equal(connection.Header.ConnectionID, Assert.Single(info.Connections).Identifier);

                string tempDir = service.TempDir;
                service.Dispose();
                Assert.False(Directory.Exists(tempDir));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void OpenFile_OfASecondProject_GivesItsOwnConnectionUnderAnIdUsedBefore()
        {
            string dir = Path.Combine(Path.GetTempPath(), "Part026_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ConnectionCheckService.Initialize();
            var service = new ConnectionCheckService(IdeaDiagnostics.GetLogger("tests.connectioncheckservice"));
            try
            {
                foreach (string name in new[] { "CON2", "CON2B" })
                {
                    var data = new ConDataContract();
                    var connection = new ConnData();
                    connection.Header.Name = name;
                    data.Connections[2] = connection;
                    string projectFile = Path.Combine(dir, name + ".ideaCon");
                    using (ZipArchive zip = ZipFile.Open(projectFile, ZipArchiveMode.Create))
                    using (Stream entry = zip.CreateEntry("ModelerData/Data.wsCon").Open())
                    {
                        DataSerializer<ConDataContract>.WriteXML(entry, data);
                    }
                    string previous = service.TempDir;
                    service.OpenFile(projectFile);
                    if (previous != null)
                        Directory.Delete(previous, true);
                    Assert.Equal(name, service.GetConnection(2).GetPersitentData().DataWs.HeaderData.Name);
                }
            }
            finally
            {
                service.Dispose();
                Directory.Delete(dir, true);
            }
        }
    }
}
