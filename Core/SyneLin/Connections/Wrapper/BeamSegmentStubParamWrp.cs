using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's BeamSegmentStub operation makes for a model.
  /// </summary>
  public class BeamSegmentStubParamWrp : ParamWrapper<BeamSegmentStubData>
  {
    public BeamSegmentStubParamWrp(IConnectionScriptEngine engine, BeamSegmentStubData data)
      : base(engine, data)
    {
    }
  }
}
