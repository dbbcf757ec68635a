using SyneLin.WsLibCssService;

namespace ConModeler.Tools 
{
  /// <summary>
  /// Helper class
  /// </summary>
  public static class CountrySpecificHelper
  {
    /// <summary>
    /// Returns whether country property country uses leg size for weld thickness
    /// </summary>
    public static bool LegSizeForWeldThickness(CodeType country)
    {
      // Only the three German variants and Eurocode use leg size; any other value returns false.
      switch (country)
      {
        case CodeType.GermanSpecificA:
        case CodeType.GermanSpecificB:
        case CodeType.GermanModified:
        case CodeType.Eurocode:
          return true;

        default:
          return false;
      }
    }
  }
}
