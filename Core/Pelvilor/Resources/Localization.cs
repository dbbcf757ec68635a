namespace Pelvilor.Resources
{
  /// <summary>
  /// Names of the cantilever structural model: its load groups are those that
  /// ServicesHelper.GetServiceInputParam creates, its load cases those of the other purlin models.
  /// </summary>
  public static class Localization
  {
    public static string LoadGroupNameDesignLoad => "AG";

    public static string LoadGroupNameExploatationLoad => "InstAst";

    public static string LoadGroupNameEnvironmentalLoad => "KlimatickeZatizeni";

    public static string LoadGroupNameWindLoad => "VetruZatizeni";

    public static string LoadCaseNameLG => "Self weight";

    public static string LoadCaseNameDE => "Dead load";

    public static string LoadCaseNameSD => "Supplementary load";

    public static string LoadCaseNameLT => "Imposed load";

    public static string LoadCaseNameLTA => "Imposed point load";

    public static string LoadCaseNameLS => "Snow load";

    public static string LoadCaseNameLN => "Snow load Acc1";

    public static string LoadCaseNameLN2 => "Snow load Acc2";

    public static string LoadCaseNameLV => "Wind pressure";

    public static string LoadCaseNameLV2 => "Wind uplift";

    public static string SpanString => "Span ";

    /// <summary>Strings the code keeps hidden in a numbered table; the table is not part of this build.</summary>
    public static string get_string(int index) => null;
  }
}
