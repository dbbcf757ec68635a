using SyneLin.WsLibCssService;

namespace SyneLin
{
  /// <summary>
  /// The settings of a checked project that its connections take: the American code's subcode.
  /// </summary>
  public class IdeaProjectInfo
  {
    public AmericanSubcode DesignSubcode { get; set; }
  }
}
