using Pelvilor.CalcController;
using Syncfusion.XlsIO;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls ExcelHelper.GetOrCreateWorkSheet.
    /// </summary>
    internal static class SingletonHolder137
    {
        internal static IWorksheet Create(IWorkbook workbook, string workSheetName, string workbookFileName, bool enableSheetCalculation) => workbook.GetOrCreateWorkSheet(workSheetName, workbookFileName, enableSheetCalculation);
    }
}
