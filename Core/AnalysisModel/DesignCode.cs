using SyneLin.WsLibCssService;

namespace AnalysisModel
{
  /// <summary>
  /// The design code of a connection's mesh setup (MeshSetupData.DesignCode), numbered as CodeType.
  /// </summary>
  public enum DesignCode
  {
    GB = CodeType.CHN
  }
}
