using System.Linq;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's Gusset operation makes for a model: the member it is
  /// on (by its operation), the gusset (the member or plate the operation made), the plate it is cut
  /// from (by name), and its two welds' parameters, which are the data's weld data.
  /// </summary>
  public class GussetParamWrp : ParamWrapper<GussetData>, IGussetParam
  {
    public GussetParamWrp(IConnectionScriptEngine engine, GussetData data)
      : base(engine, data)
    {
    }

    public IConnectedBeam GetConnectedBeam() => Engine.Model.GetMemberFromOperation(CommandData.MemberOperationId);

    public IConnectionPart GetGussetPlate() => (IConnectionPart)Engine.Model.GetMemberFromOperation(OperationId)
      ?? Engine.Model.Plates.Values.FirstOrDefault(p => p.Id == OperationId);

    public IConnectionPart GetGussetCutPlate() => Engine.Model.Plates.Values.FirstOrDefault(p => p.Name == CommandData.CutPlateName);

    public string GetGussetCutPlateName() => CommandData.CutPlateName;

    public object GetFilletWeldParam() => CommandData.FilletWeld;

    public object GetDoubleFilletWeldParam() => CommandData.DoubleFilletWeld;
  }
}
