using SyneLin.Common.Parameters;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// Gives each parameter of the connection that a new value is given for (by id) that value; a
    /// new value of a parameter the connection does not have is passed over.
    /// </summary>
    public class UpdateParametersCommand
    {
        public void Execute(UpdateParametersCmdParam arg)
        {
            if (arg.Parameters == null || arg.NewParamValues == null)
            {
                return;
            }

            foreach (ParameterData newValue in arg.NewParamValues)
            {
                if (arg.Parameters.TryGetValue(newValue.Id, out ParameterData parameter))
                {
                    parameter.Value = newValue.Value;
                }
            }
        }
    }
}
