/*
 * Maps each TypeOfLoadCase value to a label in one of four forms: a localized display string read
 * from Resources.Properties.Resources, the Br variant of that string, or the resource key name as
 * a plain string for reports, again in plain and Br variants. IsLoadCaseUplift separately picks
 * out the three types WUr, WUw and PWU. The four mapping methods list the same cases in the same
 * order, so a type added to the enum needs a case in each of them. Any value without a case falls
 * to default and yields null, which callers have to handle.
 */
using Pelvilor.DataModel;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.Combinations
{
  /// <summary>
  /// Has only static members and keeps no state, so callers use it without creating an instance.
  /// </summary>
  public class LoadCaseHelper
  {
    /// <summary>
    /// Returns true only for WUr, WUw and PWU; every other value, including WPr, WPw and PWP,
    /// returns false.
    /// </summary>
    public static bool IsLoadCaseUplift(TypeOfLoadCase typeOfLoadCase)
    {
      if (typeOfLoadCase == TypeOfLoadCase.WUr || typeOfLoadCase == TypeOfLoadCase.WUw || typeOfLoadCase == TypeOfLoadCase.PWU)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// The text comes from the generated resource properties, so it follows whatever culture that
    /// resource class resolves at call time. A value with no case, for example an integer cast to
    /// TypeOfLoadCase outside the listed members, returns null.
    /// </summary>
    public static string GetLoadCaseName(TypeOfLoadCase typeOfLoadCase)
    {
      switch (typeOfLoadCase)
      {
        case TypeOfLoadCase.SW:
          return Resources.Properties.Resources.LC_SW;
        case TypeOfLoadCase.DLr:
          return Resources.Properties.Resources.LC_DLr;
        case TypeOfLoadCase.DLw:
          return Resources.Properties.Resources.LC_DLw;
        case TypeOfLoadCase.AL:
          return Resources.Properties.Resources.LC_AL;
        case TypeOfLoadCase.ILh:
          return Resources.Properties.Resources.LC_ILh;
        case TypeOfLoadCase.ILab:
          return Resources.Properties.Resources.LC_ILab;
        case TypeOfLoadCase.ILcd:
          return Resources.Properties.Resources.LC_ILcd;
        case TypeOfLoadCase.ILe:
          return Resources.Properties.Resources.LC_ILe;
        case TypeOfLoadCase.SN1:
          return Resources.Properties.Resources.LC_SN1;
        case TypeOfLoadCase.SN2:
          return Resources.Properties.Resources.LC_SN2;
        case TypeOfLoadCase.SAd1:
          return Resources.Properties.Resources.LC_SAd1;
        case TypeOfLoadCase.SAd2:
          return Resources.Properties.Resources.LC_SAd2;
        case TypeOfLoadCase.WPr:
          return Resources.Properties.Resources.LC_WPr;
        case TypeOfLoadCase.WPw:
          return Resources.Properties.Resources.LC_WPw;
        case TypeOfLoadCase.WUr:
          return Resources.Properties.Resources.LC_WUr;
        case TypeOfLoadCase.WUw:
          return Resources.Properties.Resources.LC_WUw;
        case TypeOfLoadCase.PDL:
          return Resources.Properties.Resources.LC_PDL;
        case TypeOfLoadCase.PAL:
          return Resources.Properties.Resources.LC_PAL;
        case TypeOfLoadCase.PSN:
          return Resources.Properties.Resources.LC_PSN;
        case TypeOfLoadCase.PWP:
          return Resources.Properties.Resources.LC_PWP;
        case TypeOfLoadCase.PWU:
          return Resources.Properties.Resources.LC_PWU;
        case TypeOfLoadCase.PIL:
          return Resources.Properties.Resources.LC_PIL;
        case TypeOfLoadCase.PILab:
          return Resources.Properties.Resources.LC_PILab;
        case TypeOfLoadCase.PILcd:
          return Resources.Properties.Resources.LC_PILcd;
        case TypeOfLoadCase.PILe:
          return Resources.Properties.Resources.LC_PILe;
        case TypeOfLoadCase.PLL:
          return Resources.Properties.Resources.LC_PLL;
        // Reached by any enum value without a case; null goes back to the caller and no exception
        // is thrown.
        default:
          return null;
      }
    }

    /// <summary>
    /// Same mapping as GetLoadCaseName except for seven types: ILh, ILab, ILcd, ILe, PILab, PILcd
    /// and PILe read LCBr_ resource entries instead of LC_ ones. For any other type both methods
    /// return the same text.
    /// </summary>
    public static string GetLoadCaseNameBr(TypeOfLoadCase typeOfLoadCase)
    {
      switch (typeOfLoadCase)
      {
        case TypeOfLoadCase.SW:
          return Resources.Properties.Resources.LC_SW;
        case TypeOfLoadCase.DLr:
          return Resources.Properties.Resources.LC_DLr;
        case TypeOfLoadCase.DLw:
          return Resources.Properties.Resources.LC_DLw;
        case TypeOfLoadCase.AL:
          return Resources.Properties.Resources.LC_AL;
        // First of the Br-specific entries: the four IL types switch to LCBr_ keys.
        case TypeOfLoadCase.ILh:
          return Resources.Properties.Resources.LCBr_ILh;
        case TypeOfLoadCase.ILab:
          return Resources.Properties.Resources.LCBr_ILab;
        case TypeOfLoadCase.ILcd:
          return Resources.Properties.Resources.LCBr_ILcd;
        case TypeOfLoadCase.ILe:
          return Resources.Properties.Resources.LCBr_ILe;
        case TypeOfLoadCase.SN1:
          return Resources.Properties.Resources.LC_SN1;
        case TypeOfLoadCase.SN2:
          return Resources.Properties.Resources.LC_SN2;
        case TypeOfLoadCase.SAd1:
          return Resources.Properties.Resources.LC_SAd1;
        case TypeOfLoadCase.SAd2:
          return Resources.Properties.Resources.LC_SAd2;
        case TypeOfLoadCase.WPr:
          return Resources.Properties.Resources.LC_WPr;
        case TypeOfLoadCase.WPw:
          return Resources.Properties.Resources.LC_WPw;
        case TypeOfLoadCase.WUr:
          return Resources.Properties.Resources.LC_WUr;
        case TypeOfLoadCase.WUw:
          return Resources.Properties.Resources.LC_WUw;
        case TypeOfLoadCase.PDL:
          return Resources.Properties.Resources.LC_PDL;
        case TypeOfLoadCase.PAL:
          return Resources.Properties.Resources.LC_PAL;
        case TypeOfLoadCase.PSN:
          return Resources.Properties.Resources.LC_PSN;
        case TypeOfLoadCase.PWP:
          return Resources.Properties.Resources.LC_PWP;
        case TypeOfLoadCase.PWU:
          return Resources.Properties.Resources.LC_PWU;
        case TypeOfLoadCase.PIL:
          return Resources.Properties.Resources.LC_PIL;
        // PILab, PILcd and PILe switch to LCBr_ keys, while PIL above and PLL below keep the
        // shared LC_ keys.
        case TypeOfLoadCase.PILab:
          return Resources.Properties.Resources.LCBr_PILab;
        case TypeOfLoadCase.PILcd:
          return Resources.Properties.Resources.LCBr_PILcd;
        case TypeOfLoadCase.PILe:
          return Resources.Properties.Resources.LCBr_PILe;
        case TypeOfLoadCase.PLL:
          return Resources.Properties.Resources.LC_PLL;
        default:
          return null;
      }
    }

    /// <summary>
    /// Returns the resource key name rather than its text, each literal matching the property name
    /// that GetLoadCaseName reads for the same type: for SW this returns "LC_SW", where
    /// GetLoadCaseName returns the text of Resources.LC_SW. The compiler does not check these
    /// literals against the resource class, so renaming a resource entry leaves them pointing at a
    /// key that no longer exists.
    /// </summary>
    public static string GetLoadCaseNameReport(TypeOfLoadCase typeOfLoadCase)
    {
      switch (typeOfLoadCase)
      {
        case TypeOfLoadCase.SW:
          return "LC_SW";
        case TypeOfLoadCase.DLr:
          return "LC_DLr";
        case TypeOfLoadCase.DLw:
          return "LC_DLw";
        case TypeOfLoadCase.AL:
          return "LC_AL";
        case TypeOfLoadCase.ILh:
          return "LC_ILh";
        case TypeOfLoadCase.ILab:
          return "LC_ILab";
        case TypeOfLoadCase.ILcd:
          return "LC_ILcd";
        case TypeOfLoadCase.ILe:
          return "LC_ILe";
        case TypeOfLoadCase.SN1:
          return "LC_SN1";
        case TypeOfLoadCase.SN2:
          return "LC_SN2";
        case TypeOfLoadCase.SAd1:
          return "LC_SAd1";
        case TypeOfLoadCase.SAd2:
          return "LC_SAd2";
        case TypeOfLoadCase.WPr:
          return "LC_WPr";
        case TypeOfLoadCase.WPw:
          return "LC_WPw";
        case TypeOfLoadCase.WUr:
          return "LC_WUr";
        case TypeOfLoadCase.WUw:
          return "LC_WUw";
        case TypeOfLoadCase.PDL:
          return "LC_PDL";
        case TypeOfLoadCase.PAL:
          return "LC_PAL";
        case TypeOfLoadCase.PSN:
          return "LC_PSN";
        case TypeOfLoadCase.PWP:
          return "LC_PWP";
        case TypeOfLoadCase.PWU:
          return "LC_PWU";
        case TypeOfLoadCase.PIL:
          return "LC_PIL";
        case TypeOfLoadCase.PILab:
          return "LC_PILab";
        case TypeOfLoadCase.PILcd:
          return "LC_PILcd";
        case TypeOfLoadCase.PILe:
          return "LC_PILe";
        case TypeOfLoadCase.PLL:
          return "LC_PLL";
        default:
          return null;
      }
    }

    /// <summary>
    /// Key-name counterpart of GetLoadCaseNameBr. The same seven types (ILh, ILab, ILcd, ILe,
    /// PILab, PILcd, PILe) return LCBr_ keys, every other listed type returns the LC_ key that
    /// GetLoadCaseNameReport gives, and unlisted values return null.
    /// </summary>
    public static string GetLoadCaseNameReportBr(TypeOfLoadCase typeOfLoadCase)
    {
      switch (typeOfLoadCase)
      {
        case TypeOfLoadCase.SW:
          return "LC_SW";
        case TypeOfLoadCase.DLr:
          return "LC_DLr";
        case TypeOfLoadCase.DLw:
          return "LC_DLw";
        case TypeOfLoadCase.AL:
          return "LC_AL";
        case TypeOfLoadCase.ILh:
          return "LCBr_ILh";
        case TypeOfLoadCase.ILab:
          return "LCBr_ILab";
        case TypeOfLoadCase.ILcd:
          return "LCBr_ILcd";
        case TypeOfLoadCase.ILe:
          return "LCBr_ILe";
        case TypeOfLoadCase.SN1:
          return "LC_SN1";
        case TypeOfLoadCase.SN2:
          return "LC_SN2";
        case TypeOfLoadCase.SAd1:
          return "LC_SAd1";
        case TypeOfLoadCase.SAd2:
          return "LC_SAd2";
        case TypeOfLoadCase.WPr:
          return "LC_WPr";
        case TypeOfLoadCase.WPw:
          return "LC_WPw";
        case TypeOfLoadCase.WUr:
          return "LC_WUr";
        case TypeOfLoadCase.WUw:
          return "LC_WUw";
        case TypeOfLoadCase.PDL:
          return "LC_PDL";
        case TypeOfLoadCase.PAL:
          return "LC_PAL";
        case TypeOfLoadCase.PSN:
          return "LC_PSN";
        case TypeOfLoadCase.PWP:
          return "LC_PWP";
        case TypeOfLoadCase.PWU:
          return "LC_PWU";
        case TypeOfLoadCase.PIL:
          return "LC_PIL";
        case TypeOfLoadCase.PILab:
          return "LCBr_PILab";
        case TypeOfLoadCase.PILcd:
          return "LCBr_PILcd";
        case TypeOfLoadCase.PILe:
          return "LCBr_PILe";
        case TypeOfLoadCase.PLL:
          return "LC_PLL";
        default:
          return null;
      }
    }
  }
}
