using SyneLin.Connections;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The model side of a connection item: its stored data, the connection model built from it
    /// and the script context the build ran in.
    /// </summary>
    public interface IConItemModel
    {
        IConnItemPersitence ConnItemPersitence { get; }

        IConnectionModel ConnectionModel { get; }

        IScriptExecutionContext ScriptContext { get; }

        void FullRegenerateConnection();
    }
}
