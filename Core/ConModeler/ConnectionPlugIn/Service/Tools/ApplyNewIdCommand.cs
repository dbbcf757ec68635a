using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// Gives an operation of an applied template an id past the connection's operations: one that
    /// is not past the highest id in use is moved past it by that id (as the template's ids are
    /// when it is applied); one already past it keeps its id.
    /// </summary>
    public static class ApplyNewIdCommand
    {
        public static void Execute(ConnectionCmdData cmdData, int lastOperationId)
        {
            if (cmdData != null && cmdData.OperationId <= lastOperationId)
            {
                cmdData.OperationId += lastOperationId;
            }
        }
    }
}
