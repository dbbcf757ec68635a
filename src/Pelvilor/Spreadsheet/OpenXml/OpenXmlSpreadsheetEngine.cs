using System.IO;

namespace Pelvilor.Spreadsheet.OpenXml
{
    /// <summary>
    /// Native .NET implementation of <see cref="ISpreadsheetEngine"/> backed by
    /// DocumentFormat.OpenXml.
    /// </summary>
    public sealed class OpenXmlSpreadsheetEngine : ISpreadsheetEngine
    {
        /// <summary>
        /// Both overloads copy the whole source into memory first. The workbook does not hold the
        /// file or stream open after Open returns.
        /// </summary>
        public ISpreadsheetWorkbook Open(string filePath)
        {
            return OpenXmlWorkbook.Open(filePath);
        }

        public ISpreadsheetWorkbook Open(Stream stream)
        {
            return OpenXmlWorkbook.Open(stream);
        }
    }
}
