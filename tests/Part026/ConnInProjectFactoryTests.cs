using System;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using SyneLin.WsLibCssService;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class ConnInProjectFactoryTests
    {
        [Fact]
        public void Create_OpensTheConnectionOfTheKey_WithItsOwnAndTheProjectsData()
        {
            var project = new ConDataContract();
            project.Material[3] = new MaterialData { Id = 3 };
            var connection = new ConnData();
            connection.Header.ConnectionID = Guid.NewGuid();
            connection.Beams[1] = new BeamData { Id = 1, Name = "M1" };
            project.Connections[7] = new ConnData();
            project.Connections[8] = connection;

            using (IConnectionInProject opened = new ConnInProjectFactory(new SyneLin.MprlManager.MprlManager()).Create(project, 8))
            {
                ConnectionDataContract data = opened.GetPersitentData().DataWs;
                Assert.Same(connection.Header, data.HeaderData);
                Assert.Equal("M1", data.Beams[1].Name);
                Assert.Same(project.Material[3], data.Materials[3]);
            }

            Assert.Throws<KeyNotFoundException>(() => new ConnInProjectFactory(null).Create(project, 9));
        }
    }
}
