// PrideZa.Translation.Resources: the program's shared texts. Its strings stand here
// in plain form, one property each.
namespace PrideZa.Translation
{
  public class Resources
  {
    /// <summary>
    /// Caption of a temperature value.
    /// </summary>
    public static string Temperature
    {
      get { return "Temperature"; }
    }

    /// <summary>
    /// Tooltip of the temperature of the items chosen for the steel fire design.
    /// </summary>
    public static string SteelFireTemperature_itemsTT
    {
      get { return "The steel temperature of the chosen items in the fire design"; }
    }

    /// <summary>
    /// Message for a solver run that ended before it wrote its status.
    /// </summary>
    public static string SolverInterrupted
    {
      get { return "The solver run was interrupted."; }
    }

    /// <summary>
    /// Message for a key that a dictionary lacks: the key, the dictionary's name and the keys it has.
    /// </summary>
    public static string DictionaryKeyNotFoundExceptionMessage
    {
      get { return "The key '{0}' is not in {1} (its keys: {2})."; }
    }

    /// <summary>
    /// Where a newer version of the program is downloaded (no scheme: the caller adds https).
    /// </summary>
    public static string IdeaDownloadURL
    {
      get { return "updates.example/downloads"; }
    }

    public static string ManufacturerDatabase_Anchors
    {
      get { return "Anchors"; }
    }

    public static string ManufacturerDatabase_AnchorGrades
    {
      get { return "Anchor grades"; }
    }

    public static string ManufacturerDatabase_EpoxyGrades
    {
      get { return "Epoxy grades"; }
    }

    public static string UserMprl_BoxWeb
    {
      get { return "Box web"; }
    }

    public static string UserMprl_CFGen
    {
      get { return "CF general"; }
    }

    public static string UserMprl_TimberRect
    {
      get { return "Timber rectangle"; }
    }

    public static string CssTypeNavigator_basic
    {
      get { return "Basic"; }
    }

    public static string CssTypeNavigator_advanced
    {
      get { return "Advanced"; }
    }

    public static string CssTypeNavigator_rolled
    {
      get { return "Rolled"; }
    }

    public static string CssTypeNavigator_rolled_c
    {
      get { return "Welded, composed"; }
    }

    public static string CssTypeNavigator_coldformed
    {
      get { return "Cold-formed"; }
    }

    public static string CssTypeNavigator_composite
    {
      get { return "Composite"; }
    }

    public static string CssTypeNavigator_drdCss
    {
      get { return "General"; }
    }

    public static string CssTypeNavigator_timber
    {
      get { return "Timber"; }
    }

    public static string CssTypeNavigator_gcssC
    {
      get { return "General concrete"; }
    }

    /// <summary>
    /// The edition line of the About view in a beta environment.
    /// </summary>
    public static string Beta
    {
      get { return "Beta version"; }
    }

    /// <summary>
    /// Message when a link of the About view cannot be opened.
    /// </summary>
    public static string OpenHyperLinkError
    {
      get { return "The link could not be opened."; }
    }

    public static string CommonDictionary_Error
    {
      get { return "Error"; }
    }

    /// <summary>
    /// The fatigue analysis, as the project's summary names it.
    /// </summary>
    public static string ProjectData_EC2_CodeENDescriptionControl_fatigue
    {
      get { return "Fatigue"; }
    }
  }
}
