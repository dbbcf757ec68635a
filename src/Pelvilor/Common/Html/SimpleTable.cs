/*
 * Carries the settings for rendering a table: row objects, column definitions, an
 * alternating-background flag, a class string and an optional header.
 */
using System.Collections.Generic;
namespace Pelvilor.Common.Html
{
    public class SimpleTable
    {
        public SimpleTable()
        {
        }

        /// <summary>
        /// Both sequences are stored as given; they are not enumerated here.
        /// </summary>
        public SimpleTable(
            IEnumerable<object> dataSource,
            IEnumerable<TableColumnDefinition> columnsDefinition)
        {
            DataSource = dataSource;
            ColumnsDefinition = columnsDefinition;
        }

        public IEnumerable<object> DataSource { get; set; }
        public IEnumerable<TableColumnDefinition> ColumnsDefinition { get; set; }
        public bool UseAlternatingRowBackground { get; set; }
        public string Class { get; set; }
        /// <summary>
        /// A null header is the default.
        /// </summary>
        public string Header { get; set; } = null;
    }
}
