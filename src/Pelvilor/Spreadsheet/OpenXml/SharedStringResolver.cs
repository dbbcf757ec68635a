/*
 * Reads the workbook's shared string table once into a list, so cells typed as shared strings can
 * be resolved by index.
 */
using System.Collections.Generic;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Pelvilor.Spreadsheet.OpenXml
{
    internal sealed class SharedStringResolver
    {
        private readonly List<string> _items = new List<string>();

        public SharedStringResolver(WorkbookPart workbookPart)
        {
            var table = workbookPart?.SharedStringTablePart?.SharedStringTable;
            if(table == null) return;
            foreach(var item in table.Elements<SharedStringItem>())
            {
                // InnerText joins all the text runs of an item, so rich-text formatting is
                // dropped.
                _items.Add(item.InnerText);
            }
        }

        public string Resolve(string indexText)
        {
            if(string.IsNullOrEmpty(indexText)) return string.Empty;
            // Text that is not a valid in-range index is returned unchanged; for example, "7" with
            // five items gives "7".
            if(int.TryParse(indexText, out int index) && index >= 0 && index < _items.Count) return _items[index];
            return indexText;
        }
    }
}
