/*
 * Connection command that accepts only an ISolidParam, asks the connection model for the primary
 * beam matching it, then returns a boxed true.
 */
using SyneLin.Connections.Model;
using IOM = SyneLin.OpenModel;
using System;
using System.Text;
using System.Runtime.InteropServices;
using SyneLin.Connections.Services;



namespace SyneLin.Connections.Commands
{
    [Guid("B2A109E7-A932-4EB5-8B4A-1FC884DB24D6")]
    public class SolidCommand : ConnectionCommandBase
    {
        #region Public Methods

        public SolidCommand()
            : base()
        {

        }

        public override object ExecuteCommand(IScriptExecutionContext context, object param, Model.IConnectionModel model)
        {
            // The as cast gives null both for a null param and for any other type, so the check
            // below rejects both with an ArgumentException.
            ISolidParam solidParam = param as ISolidParam;
            if (solidParam == null)
                throw new ArgumentException(Application.GetString(ErrorMessages.FunctionAparamNotOfTheTypeError), "param");
            
            IConnectedBeam connectedBeam = model.GetPrimaryBeam(context, solidParam);
            return true;
        }
        #endregion
    }
}
