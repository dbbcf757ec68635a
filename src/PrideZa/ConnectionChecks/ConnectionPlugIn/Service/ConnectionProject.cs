/*
 * Reads a connection project from project content and hands out its connections. Open must be
 * called first: it reads the stream stored under ModelerData\Data.wsCon, deserializes it as XML
 * into a ConDataContract and keeps it in Data. GetConnection and GetProjectInfo both read from
 * Data. Close and New are not supported.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.Common;
using SyneLin.MPRL;
using SyneLin.OpenModel.Connection;
using PrideZa.Public;
using System.IO;
using System.Linq;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
    public class ConnectionProject : IConnectionProject
    {
        private ConDataContract data;

        private IProjectContent projectContent;
        private IConnInProjectFactory projectFactory;
        private ConProjectInfo projectInfo;

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public ConDataContract Data
        {
            get { return this.data; }
            private set { this.data = value; }
        }

        public ConnectionProject(IMprlManager mprlManager, IProjectContent content)
        {
            this.projectContent = content;
            this.projectFactory = new ConnInProjectFactory(mprlManager);
        }

        public void Close()
        {
            throw new System.NotSupportedException();
        }

        public IConnectionInProject GetConnection(int connectionId)
        {
            // Uses Data as loaded by Open; there is no caching here, so each call builds a new
            // connection object.
            return projectFactory.Create(Data, connectionId);
        }



        /// <summary>
        /// Builds a fresh summary on each call from Data.ProjectData; the country code is turned
        /// into text, and each connection entry's Value is mapped to its info.
        /// </summary>
        public ConProjectInfo GetProjectInfo()
        {
            this.projectInfo = new ConProjectInfo
            {
                Name = Data.ProjectData.Name,
                Description = Data.ProjectData.Description,
                Author = Data.ProjectData.Author,
                Date = Data.ProjectData.Date,
                ProjectNumber = Data.ProjectData.Number,
                DesignCode = Data.ProjectData.CountryCode.ToString(),
                Connections = Data.Connections.Select(c => ConModeler.Data.DataHelpers.GetConnInfo(c.Value)).ToList(),
            };

            return this.projectInfo;
        }

        public void New()
        {
            throw new System.NotSupportedException();
        }

        public void Open()
        {
            Stream stream = projectContent.Get(@"ModelerData\Data.wsCon");

            this.ReadFromStream(stream);
        }

        private ConDataContract ReadFromStream(Stream stream)
        {
            // The as cast gives null rather than throwing if the deserialized object is not a
            // ConDataContract; Data is then null.
            this.Data = DataSerializer.ReadXML(stream, typeof(ConDataContract)) as ConDataContract;

            return this.Data;
        }
    }
}
