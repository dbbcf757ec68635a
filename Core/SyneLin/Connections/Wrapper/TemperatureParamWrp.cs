using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters a temperature operation's data makes: its parts are the model's members and
  /// plates of the operations the data names.
  /// </summary>
  public class TemperatureParamWrp : ParamWrapper<TemperatureCmdData>, ITemperatureParam
  {
    public TemperatureParamWrp(IConnectionScriptEngine engine, TemperatureCmdData data)
      : base(engine, data)
    {
      IConnectionModel model = engine.Model;
      CuttingParts = data.PartOperationIds
        .Select(id => (IConnectionPart)model.GetMemberFromOperation(id) ?? model.Plates.Values.FirstOrDefault(p => p.Id == id))
        .Where(p => p != null)
        .ToList();
    }

    public double Temperature => CommandData.Temperature;

    public IList<IConnectionPart> CuttingParts { get; }
  }
}
