using System;
using System.Collections.Generic;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Common;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The stored side of a connection item: its data contract, its owner and the owner's container,
    /// the setup its analysis takes, where its analysis files go (the project's working folder and
    /// the connection's id), and the changes recorded on its data until they are committed.
    /// </summary>
    public interface IConnItemPersitence
    {
        ConnectionDataContract DataWs { get; }

        IConnEditorItemOwner Owner { get; }

        IUnityContainer Container { get; }

        IConnectionSetup ConnectionAnalysisSetup { get; }

        string ProjectPathRoot { get; }

        Guid ConnectionID { get; }

        void SetProjectWorkingDir(string path);

        void SetWsData(ConnectionDataContract data);

        void DataRecorderUpdate(List<WsDataRecord> data);

        bool Commit();

        void ResetCrossSections();

        void ResetConnectors();

        void ResetMaterials();
    }
}
