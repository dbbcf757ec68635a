using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's NegativeVolume operation makes for a model.
  /// </summary>
  public class NegativeVolumeParamWrp : ParamWrapper<NegativeVolumeData>
  {
    public NegativeVolumeParamWrp(IConnectionScriptEngine engine, NegativeVolumeData data)
      : base(engine, data)
    {
    }
  }
}
