namespace Pelvilor.CalcController.Common
{
  /// <summary>
  /// Names of the variable-span structural model: its load groups are those that
  /// ServicesHelper.GetServiceInputParam creates.
  /// </summary>
  public static class Messages
  {
    public static string NamUser_ZadanOtvor_ArgumentException => "The data model is not set.";

    public static string Controler_VariableSpanModelBuilder_Bod => "1";

    public static string Pruvlak => "Member ";

    public static string Purl_LG_PermanentLoad => "AG";

    public static string NamedGroup_Imposed_LoadAndSnowDrifts => "InstAst";

    public static string Purl_LG_Snow => "KlimatickeZatizeni";

    public static string NamedGroup_SnowAndWind_1 => "KlimatickeZatizeni";

    public static string Purl_LG_Wind => "VetruZatizeni";

    public static string Purl_LC_SelfWeight => "Self weight";

    public static string DeadLoad => "Dead load";

    public static string Purl_LC_SelfWeightAndSupplementaryDeadLoad => "Supplementary load";

    public static string Purl_LC_ImposedLoad => "Imposed load";

    public static string NamedGroup_Snow => "Snow load";

    public static string SnowLoadAcc_1 => "Snow load Acc1";

    public static string SnowLoadAcc_2 => "Snow load Acc2";

    public static string WindPressure => "Wind pressure";

    public static string WindUplift => "Wind uplift";

    public static string Wind_0_0_H_Wind_0_0 => "Wind 0/0, H wind 0/0";

    public static string Wind_0_0_H_Wind_0_90 => "Wind 0/0, H wind 0/90";

    public static string Wind_0_0_H_Wind_90_0 => "Wind 0/0, H wind 90/0";

    public static string Wind_0_90_H_Wind_0_90 => "Wind 0/90, H wind 0/90";

    public static string Wind_0_90_H_Wind_90_0 => "Wind 0/90, H wind 90/0";

    public static string Wind_90_0_H_Wind_0_0 => "Wind 90/0, H wind 0/0";

    public static string Wind_90_0_H_Wind_0_90 => "Wind 90/0, H wind 0/90";

    public static string Wind_90_0_H_Wind_90_0 => "Wind 90/0, H wind 90/0";
  }
}
