namespace GALVENO.Services.SteelSetup.Properties
{
  /// <summary>
  /// The texts of the steel checks' non-conformities: plain words written here.
  /// </summary>
  public static class Resources
  {
    public static string ApplicationInternalError => "The check stopped on an internal error.";

    public static string NonConformityIssueSteelClass4 => "The cross-section is of class 4.";

    public static string NonConformityIssue634Failed => "The general method for lateral and lateral torsional buckling (6.3.4) failed.";

    public static string CheckVzNC => "The shear force Vz exceeds the limit of the check.";

    public static string NCIssue4533ForNUMember => "The non-uniform member is checked by 4.5.3.3.";

    public static string NCIssue634Skipped => "The general method (6.3.4) is skipped.";

    public static string NCIssueCheckOfNUMember => "The non-uniform member cannot be checked.";

    public static string NCIssueLambdaDLimitExceeded => "The slenderness lambda D exceeds its limit.";

    public static string NCIssueMzIn634 => "The bending moment Mz is not taken into account by the general method (6.3.4).";

    public static string NCIssueMzLimitNotExceeded => "The bending moment Mz stays within its limit and is neglected.";

    public static string NCIssueTable6Skipped => "The check by Table 6 is skipped.";

    public static string NCIssueUsed634 => "The general method (6.3.4) is used.";
  }
}
