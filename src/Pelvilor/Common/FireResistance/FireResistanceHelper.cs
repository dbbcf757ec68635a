/*
 * Builds a localized summary label from fire-resistance data and supplies its normal force, which
 * counts only when a command-line switch is present. The label has the resistance class first,
 * then the method after a comma.
 */
using Pelvilor.DataModel;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.FireResistance;

public static class FireResistanceHelper
{
    public static string FireResistanceInfo (FireResistanceData fireResistanceData)
    {
        string frInfo = string.Empty;
        // Null data gives an empty label rather than an exception.
        if (fireResistanceData == null) {
            return "";
        }
        // None returns at once, so no method text is added. A type with no case here leaves frInfo
        // empty, so the label would start with ", ".
        switch (fireResistanceData.FireResistanceType) {
            case FireResistanceType.None:
                return "";
            case FireResistanceType.R15:
                frInfo = Resources.Properties.Resources.FR_R15;
                break;
            case FireResistanceType.R30:
                frInfo = Resources.Properties.Resources.FR_R30;
                break;
        }

        // For example, R30 with CriticalTemperature gives FR_R30 + ", " + FR_CriticalTemperature.
        // A method with no case adds nothing.
        switch (fireResistanceData.FireResistanceMethod) {
            case FireResistanceMethod.CriticalTemperature:
                frInfo += ", " + Resources.Properties.Resources.FR_CriticalTemperature;
                break;
            case FireResistanceMethod.ResistanceDomain:
                frInfo += ", " + Resources.Properties.Resources.FR_ResistanceDomain;
                break;
        }

        return frInfo;
    }

    public static double GetNedFR(this FireResistanceData fireResistanceData)
    {
        // The stored normal force applies only when the "talvedex" command-line argument is
        // present; otherwise it counts as zero.
        if (CommandLineArgs.Contains("talvedex"))
            return fireResistanceData.NormalForce;
        else
            return 0;
    }
}
