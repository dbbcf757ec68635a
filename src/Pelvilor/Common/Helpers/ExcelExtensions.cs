/*
 * Writes a short text label for a critical load combination into one worksheet cell. The cell can
 * be on a Syncfusion XlsIO sheet or on the program's own spreadsheet worksheet, and both overloads
 * share one private label builder.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Spreadsheet;
using Syncfusion.XlsIO;

namespace Pelvilor.Common.Helpers;

public static class ExcelExtensions
{
    public static void AddCombiType (this IWorksheet sheetKombinace, int rowIndex, int colIndex, CombinationCritical combination)
    {
        sheetKombinace.SetValue(rowIndex, colIndex, CombiType(combination));
    }

    /// <summary>
    /// The same label, written through the program's spreadsheet engine.
    /// </summary>
    public static void AddCombiType(this ISpreadsheetWorksheet sheetKombinace, int rowIndex, int colIndex, CombinationCritical combination)
    {
        sheetKombinace.SetValue(rowIndex, colIndex, CombiType(combination));
    }

    /// <summary>
    /// UDP and WUPL get a ULS or SLS prefix; any combination type other than ULS counts as SLS.
    /// Fire situations ignore the type. A situation with no case gives an empty string, so the cell
    /// is written blank.
    /// </summary>
    private static string CombiType(CombinationCritical combination)
    {
        string combiType = string.Empty;
        switch (combination.LoadSituation) {
            case LoadSituationType.UDP:
                // For example, UDP with an SLS combination gives "SLS UDP".
                if (combination.CombinationType == CombinationType.ULS)
                    combiType = "ULS UDP";
                else
                    combiType = "SLS UDP";
                break;
            case LoadSituationType.WUPL:
                if (combination.CombinationType == CombinationType.ULS)
                    combiType = "ULS WUPL";
                else
                    combiType = "SLS WUPL";
                break;
            case LoadSituationType.FireUDP:
                combiType = "FIRE UDP";
                break;
            case LoadSituationType.FireWUPL:
                combiType = "FIRE WUPL";
                break;
            case LoadSituationType.SituSnow:
                combiType = "SNOW";
                break;
            // Snow combined with fire gets the same label as plain snow, so the two cannot be told
            // apart in the sheet.
            case LoadSituationType.SituSnowFire:
                combiType = "SNOW";
                break;
        }

        return combiType;
    }
}
