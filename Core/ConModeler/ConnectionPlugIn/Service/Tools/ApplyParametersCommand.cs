using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// Applies a connection's parameters to its operations: through each of its parameter-to-model
    /// links, the operation's value under the link's property takes the parameter's value, as the
    /// kind of that value is (a number, an integer, a yes/no, a text or a choice). A parameter's value
    /// is a number, or the name of another parameter, whose value it takes. Each operation changed
    /// is recorded once; a link to a missing parameter, operation or value, or of a parameter with no
    /// value, is passed over.
    /// </summary>
    public class ApplyParametersCommand
    {
        public ApplyParametersCommand(IConnectionBuilder connectionBuilder)
        {
            ConnectionBuilder = connectionBuilder;
        }

        /// <summary>The builder that regenerates the connection from its operations.</summary>
        public IConnectionBuilder ConnectionBuilder { get; }

        public void Execute(ApplyParametersCmdParam param)
        {
            ConnectionDataContract data = param.Data;
            if (data.ParamModelLinks == null || data.Parameters == null)
            {
                return;
            }

            var changed = new HashSet<int>();
            foreach (ParameterModelLink link in data.ParamModelLinks.Values)
            {
                if (!data.Parameters.TryGetValue(link.ParameterId, out ParameterData parameter)
                    || !data.OpCommands.TryGetValue(link.OperationId, out OpCommandData operation)
                    || operation.Data?.FindData(link.PropertyId) == null)
                {
                    continue;
                }

                string value = Evaluate(parameter, data.Parameters, new HashSet<int>());
                if (value == null)
                {
                    continue;
                }

                Write(operation.Data, link.PropertyId, value);
                if (changed.Add(operation.Id))
                {
                    param.DataRecords.Add(new WsDataRecord { Action = WsDataRecordAction.Update, Id = operation.Id, Value = operation, Type = TypeIdent.cnOpCommand.ToString() });
                }
            }
        }

        private static string Evaluate(ParameterData parameter, Dictionary<int, ParameterData> parameters, HashSet<int> visited)
        {
            string value = parameter.Value?.Trim();
            ParameterData named = parameters.Values.FirstOrDefault(p => p.Name == value && p.Id != parameter.Id);
            return named != null && visited.Add(parameter.Id) ? Evaluate(named, parameters, visited) : value;
        }

        private static void Write(LibItemData item, int id, string value)
        {
            switch (item.FindData(id).TypeValue)
            {
                case TypeValue.Double:
                    item.WriteDouble(id, double.Parse(value, CultureInfo.InvariantCulture));
                    break;
                case TypeValue.Int:
                    item.WriteInt(id, (int)Math.Round(double.Parse(value, CultureInfo.InvariantCulture)));
                    break;
                case TypeValue.Bool:
                    item.WriteBool(id, bool.Parse(value));
                    break;
                case TypeValue.Enum:
                    item.WriteEnum(id, (object)value);
                    break;
                default:
                    item.WriteString(id, value);
                    break;
            }
        }
    }
}
