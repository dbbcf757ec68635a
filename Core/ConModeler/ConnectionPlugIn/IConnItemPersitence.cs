using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The stored side of a connection item: its data contract, its owner, the setup its analysis takes, and
    /// where its analysis files go (the project's working folder and the connection's id).
    /// </summary>
    public interface IConnItemPersitence
    {
        ConnectionDataContract DataWs { get; }

        IConnEditorItemOwner Owner { get; }

        IConnectionSetup ConnectionAnalysisSetup { get; }

        string ProjectPathRoot { get; }

        int ConnectionID { get; }

        void SetProjectWorkingDir(string path);
    }
}
