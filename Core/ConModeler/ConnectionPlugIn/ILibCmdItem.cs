using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Data;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A library command whatever its command's data type: its library data made into the command's data
    /// and back, brought up from an older version cleaned of its default values, and stamped with its operation's id.
    /// </summary>
    public interface ILibCmdItem
    {
        LibItemData FromCM(ConnectionCmdData cmdData, IConnectionEditorContext context);

        ConnectionCmdData ToCM(LibItemData libData, IConnectionEditorContext context);

        ConnectionCmdData ToCM(LibItemData libData);

        void SetOperationID(int operationId, LibItemData libData);

        void VersionUpdate(LibItemData libData, int globalVersion);

        void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true);
    }
}
