using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// What a library command and the report read of the connection being edited: its data
    /// contract, its model and the preferred rounding of designed values.
    /// </summary>
    public interface IConnectionEditorContext
    {
        ConnectionDataContract DataWs { get; }

        IConnectionModel ConnectionModel { get; }

        PreferredRounding Rounding { get; }
    }
}
