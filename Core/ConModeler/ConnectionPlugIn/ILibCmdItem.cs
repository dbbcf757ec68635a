using SyneLin.Connections.Data;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A library command whatever its command's data type: its data made into that command's data.
    /// </summary>
    public interface ILibCmdItem
    {
        ConnectionCmdData ToCM(LibItemData libData);
    }
}
