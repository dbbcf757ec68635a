using Pelvilor.CalcController.Purlins;
using static Pelvilor.CalcController.Purlins.StructuralModelBuilder;

namespace Pelvilor.Resources.Languages
{
  /// <summary>
  /// Names of the members, supports and load cases of the purlin structural models.
  /// </summary>
  public static class SR
  {
    public static string MemberName => "Member ";

    public static string SupportFreePreload => "Support ";

    public static string DeadLoadCap => "Self weight";

    public static string DeadLoad => StructuralModelBuilder.DeadLoad;

    public static string DeadLoad_1 => SupplementaryLoad;

    public static string ImposedLoad => StructuralModelBuilder.ImposedLoad;

    public static string SnowLoad => SnowLoadCaseName;

    public static string SnowLoadA => SnowLoadCaseNameAcc1;

    public static string SnowLoadAcc2 => SnowLoadCaseNameAcc2;

    public static string WindPressurePreload => WindPressureLoadCaseName;

    public static string WindUpliftPreload => WindUpliftLoadCaseName;

    public static string WindPressurePositive => "Wind pressure +";

    public static string WindUpliftNegative => "Wind uplift -";

    public static string WindPressureRight => "Wind pressure right";

    public static string WindPressureLeft => "Wind pressure left";

    public static string WindUpliftPositive => "Wind uplift +";

    public static string WindUpliftRight => "Wind uplift right";

    public static string WindUpliftLeft => "Wind uplift left";

    public static string CntFlangeInUpliftNegative => "Compression flange in uplift -";
  }
}
