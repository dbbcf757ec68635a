using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// Applies a connection's parameters to its operations: through each of its parameter-to-model
    /// links, the operation's value under the link's property takes the parameter's value, as the
    /// kind of that value is (a number, an integer, a yes/no, a text or a choice). A parameter's value
    /// is a text, or an expression over the other parameters (by their names) and the connection
    /// model, which the connection's script engine evaluates for a number or a yes/no. Each operation changed
    /// is recorded once; a link to a missing parameter, operation or value, or of a parameter with no
    /// value, is passed over.
    /// </summary>
    public class ApplyParametersCommand
    {
        /// <summary>The builder is the item's; the item regenerates the connection itself after the command.</summary>
        public ApplyParametersCommand(IConnectionBuilder connectionBuilder)
        {
        }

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
                    || operation.Data?.FindData(link.PropertyId) == null || parameter.Value == null)
                {
                    continue;
                }

                Write(operation.Data, link.PropertyId, parameter.Value, data.Parameters);
                if (changed.Add(operation.Id))
                {
                    param.DataRecords.Add(new WsDataRecord { Action = WsDataRecordAction.Update, Id = operation.Id, Value = operation, Type = TypeIdent.cnOpCommand.ToString() });
                }
            }
        }

        /// <summary>
        /// The expression with each parameter's name (a whole word) standing for its value, in
        /// brackets, until no name is left (in as many rounds as there are parameters at most, so names
        /// that stand for each other end), evaluated by the
        /// engine given, else one over the model and script context given, else the item model's.
        /// </summary>
        public static UnityCssExpression GetExpressionInstance(string expression, Dictionary<int, ParameterData> parameters, IConnectionModel connectionModel, IScriptExecutionContext scriptContext, IConnectionScriptEngine engine, IConItemModel itemModel)
        {
            string text = expression;
            List<ParameterData> named = (parameters?.Values ?? Enumerable.Empty<ParameterData>()).Where(p => !string.IsNullOrEmpty(p.Name)).OrderByDescending(p => p.Name.Length).ToList();
            for (int round = 0; round <= named.Count; round++)
            {
                string before = text;
                foreach (ParameterData parameter in named)
                {
                    text = Regex.Replace(text, @"\b" + Regex.Escape(parameter.Name) + @"\b", "(" + parameter.Value + ")");
                }

                if (text == before)
                {
                    break;
                }
            }

            engine = engine ?? new SyneLin.ConnectionBuilder.ConnectionScriptEngine(scriptContext ?? itemModel?.ScriptContext, connectionModel ?? itemModel?.ConnectionModel);
            return new UnityCssExpression(text, engine);
        }

        private static void Write(LibItemData item, int id, string value, Dictionary<int, ParameterData> parameters)
        {
            switch (item.FindData(id).TypeValue)
            {
                case TypeValue.Double:
                    item.WriteDouble(id, Convert.ToDouble(Evaluate(value, parameters), CultureInfo.InvariantCulture));
                    break;
                case TypeValue.Int:
                    item.WriteInt(id, (int)Math.Round(Convert.ToDouble(Evaluate(value, parameters), CultureInfo.InvariantCulture)));
                    break;
                case TypeValue.Bool:
                    item.WriteBool(id, Convert.ToBoolean(Evaluate(value, parameters), CultureInfo.InvariantCulture));
                    break;
                case TypeValue.Enum:
                    item.WriteEnum(id, (object)value);
                    break;
                default:
                    item.WriteString(id, value);
                    break;
            }
        }

        private static object Evaluate(string value, Dictionary<int, ParameterData> parameters)
        {
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : GetExpressionInstance(value, parameters, null, null, null, null).Evaluate();
        }
    }
}
