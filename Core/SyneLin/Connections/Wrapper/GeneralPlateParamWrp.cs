using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's GeneralPlate operation makes for a model.
  /// </summary>
  public class GeneralPlateParamWrp : ParamWrapper<GeneralPlateData>, SyneLin.Connections.Model.IGeneralPlateParam
  {
    public GeneralPlateParamWrp(IConnectionScriptEngine engine, GeneralPlateData data)
      : base(engine, data)
    {
    }
  }
}
