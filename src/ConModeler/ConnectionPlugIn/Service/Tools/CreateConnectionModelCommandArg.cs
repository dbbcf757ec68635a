/*
 * Carries the inputs for CreateConnectionModelCommand.Create.
 */
using System.Collections.Generic;
using SyneLin.ConnectionService;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    public class CreateConnectionModelCommandArg
    {
        /// <summary>
        /// When null, every active operation command runs.
        /// </summary>
        public IList<int> OperationCommandsFilter { get; set; }

        public ConnectionDataContract WsData { get; set; }

        public IConnectionOperations ConnectionOperations { get; set; }

        public LibCommandFactory LibCmdFactory { get; set; }

    }

    
}
