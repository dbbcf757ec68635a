using Pelvilor.CalcController;
using Syncfusion.XlsIO;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls ExcelHelper.GetWorkSheet.
    /// </summary>
    internal static class CacheSlot61
    {
        internal static IWorksheet c949c1f9717b25ab294829b24496140f0(IWorkbook workbook, string workSheetName, string workbookFileName, bool enableSheetCalculation) => workbook.GetWorkSheet(workSheetName, workbookFileName, enableSheetCalculation);
    }
}
