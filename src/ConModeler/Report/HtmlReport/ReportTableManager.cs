using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;
using GALVENO.UI.Common.HtmlProtocol;
using Pelvilor.Common.Html;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

using System.Text;


namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// Purpose of this class is to enable easy creation of connection report.
    /// Simple addition of columns can be done by calling RegCol method: where header associated with date column is passed
    /// Furthermore visibility of a column is defined in this method, as well.
    /// 
    /// In order to generate report call 
    /// A) first CollectRowData to collect values in row to vector by iterating registered columns
    /// B) GetHeaderArray and GetColumnValuesArray to get headers and values to be included into report
    /// 
    /// The report generation in most cases should uttilize following code segments.
    /// ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, header, cultureInfo, repTabMan.GetHeaderArray());
    /// foreach (var res in results)
    /// {
    ///     repTabMan.CollectRowData(res);
    ///     ConnReportHelper.AppendTableLineWithAttributes(sb, repTabMan.GetColumnValuesArray());
    /// }
    /// sb.AppendLine("</table>");
    /// </summary>
    public class ReportTableManager
    {
        #region fields
        /// <summary>
        /// Holds only the cells of the last row collected. Each CollectRowData call replaces the
        /// list, so read GetColumnValuesArray before collecting the next row.
        /// </summary>
        IList<Tuple<string, string>> columnValues = new List<Tuple<string, string>>();
        IList<object> unassignedColumnValues = new List<object>();
        #endregion fields

        #region constructors
        /// <summary>
        /// visibleProperties starts empty. Until SetVisibleProperties supplies a non-empty list,
        /// RegCol registers every column.
        /// </summary>
        public ReportTableManager( CultureInfo cultureInfo)
        {
            this.cultureInfo = cultureInfo;
            Res = Properties.Resources.ResourceManager;
            columns = new Dictionary<IColumnHeader, IColumnValue>();
            visibleProperties = new List<string>();
        }
        #endregion constructors

        #region properties
        private CultureInfo cultureInfo { get; set; }
        ResourceManager Res { get; set; }
        IDictionary<IColumnHeader, IColumnValue> columns { get; set; }
        IList<string> visibleProperties { get; set; }
        #endregion properties

        #region methods

        /// <summary>
        /// Defines which table properties will be visible in the report.
        /// </summary>
        /// <param name="visibleProperties">Table properties to be visible.</param>
        public void SetVisibleProperties(IList<string> visibleProperties)
        {
            // Keeps the caller's list itself, not a copy. Later changes to that list affect later
            // RegCol calls. A null list makes RegCol throw.
            this.visibleProperties = visibleProperties;
        }

        /// <summary>
        /// Method responsible for registration of column in report table.
        /// By using as paramters data from IColumn header and IColumn value interfaces it is possible
        /// to add different table header abbreviations and header / value styles including units.
        /// </summary>
        /// <param name="reportHeader">Header description that should be included in report. </param>
        /// <param name="columnValue">Column value representatino that should be included in report.</param>
        /// <param name="visibleByDefault">Determines whether columns value will be visible by default or whether it will be displayed only
        /// if requiered to be visible by table properties.</param>
        public void RegCol(IColumnHeader reportHeader, IColumnValue columnValue, bool visibleByDefault = false)
        {
            // A column is kept if its property is listed, if it is visible by default, or if no
            // visibility filter is set. Visibility is matched on the value's PropertyName, not on
            // the header. Dictionary.Add throws if an equal header key is already registered.
            if (visibleProperties.Contains(columnValue.PropertyName) | visibleByDefault || visibleProperties.Count == 0)
            {
                columns.Add(reportHeader, columnValue);
            }
        }

        // methods used for protocols built by BaseReportBuilder
        public void RegBaseCol(IColumnHeader reportHeader, IColumnValue columnValue, bool visible)
        {
            // Visibility is decided entirely by the caller here. The visibleProperties filter is
            // not consulted.
            if (visible)
            {
                columns.Add(reportHeader, columnValue);
            }
        }

        //collect data (to be included under given header) for specified connection results
        public void CollectRowData(BaseCheckResData checkResData, bool firstPass = false, string imageStr = null, int rowNum = 0)
        {
            // A fresh list per row keeps cells from the previous row from accumulating.
            columnValues = new List<Tuple<string, string>>();


            //add cell for imagestring
            if (firstPass)
            {
                // The picture cell is added only on the first row and spans rowNum rows. For
                // example, rowNum 3 gives rowspan="3", so later rows must omit this cell.
                columnValues.Add(new Tuple<string, string>(imageStr, "rowspan=\"" + rowNum.ToString() + "\""));
            }


            Type checkResDataType = checkResData.GetType();

            // Cells are produced in the same order as GetHeaderArray, because both walk the same
            // dictionary with the same MainTable filter. A column whose property name matches no
            // readable property adds no cell, and later cells shift left under the wrong headers.
            foreach (var column in columns.Where(c => c.Key.TableType == TableType.MainTable))
            {
                foreach (var prop in checkResDataType.GetProperties())
                {
                    if (prop.CanRead && prop.Name.Equals(column.Value.PropertyName))
                    {
                        object value = checkResDataType.GetProperty(column.Value.PropertyName).GetValue(checkResData, null);
                        // A list of doubles is reported by its maximum, e.g. {0.4, 1.2, 0.9} gives
                        // 1.2. An empty list makes Max throw InvalidOperationException.
                        if (value is IList<double>)
                        {
                            value = (value as IList<double>).Max();
                        }
                        // For columns where zero is not a valid result, a zero means "not
                        // calculated" and is passed on as NaN for the converter to show.
                        if (!column.Value.CanBeZero)
                        {
                            ConvertNonCalculatedValues(ref value);
                        }
                        // The converter's result is cast to string. Any non-string result throws
                        // InvalidCastException.
                        columnValues.Add(new Tuple<string, string>((string)column.Value.ValueConverter.Convert(value, typeof(string), null, cultureInfo), column.Value.Style));
                    }
                }
            }
        }

        //collect data (to be included under unassigned headers) for specified connection results
        public void CollectUnassignedRowData(BaseCheckResData checkResData)
        {
            // Unlike CollectRowData, this version adds no picture cell, no zero-to-NaN conversion
            // and no style attribute. Values stay as the converter returned them.
            unassignedColumnValues = new List<object>();

            Type checkResDataType = checkResData.GetType();

            foreach (var column in columns.Where(c => c.Key.TableType == TableType.MainTable))
            {
                foreach (var prop in checkResDataType.GetProperties())
                {
                    if (prop.CanRead && prop.Name.Equals(column.Value.PropertyName))
                    {
                        object value = checkResDataType.GetProperty(column.Value.PropertyName).GetValue(checkResData, null);
                        if (value is IList<double>)
                        {
                            value = (value as IList<double>).Max();
                        }

                        unassignedColumnValues.Add(column.Value.ValueConverter.Convert(value, typeof(string), null, cultureInfo));
                    }
                }
            }
        }


        //methods used for protocols built by BaseReportBuilder
        /// <summary>
        /// Returns true if there is at least one table column which is to be listed in "DesignData" table. 
        /// </summary>
        public bool IsAnyDesignTableData()
        {
            return columns.Any(c => (c.Key.TableType == TableType.DesignData));
        }

        public IList<TableColumnDefinition> GetDesignDataTableColumnDefinitions()
        {
            IList<TableColumnDefinition> tableColumnDefinitions = new List<TableColumnDefinition>();
            foreach (var column in columns.Where(c => c.Key.TableType == TableType.DesignData))
            {
                // ColNameHead titles are resource keys looked up in Resources. ColValHead supplies
                // its own text. Any other header type is left out of the design-data table.
                if (column.Key is ColNameHead)
                {
                    tableColumnDefinitions.Add(new TableColumnDefinition(column.Value.PropertyName, Res.GetString((column.Key as ColNameHead).Title), column.Value.ValueConverter));
                }
                else if (column.Key is ColValHead)
                {
                    tableColumnDefinitions.Add(new TableColumnDefinition(column.Value.PropertyName, column.Key.GetString(false), column.Value.ValueConverter));
                }
            }
            return tableColumnDefinitions;
        }

        public void AddSeparatedExplanations(StringBuilder sb)
        {
            // Every ColValHead is explained, whatever table it belongs to.
            foreach (var col in columns.Keys.Where(c => (c as ColValHead != null)))
            {
                ConnReportHelper.AppendTableLine(sb, col.GetString(false), (col as ColValHead).GetExplanationString());
            }
        }
        public void AddSummaryExplanations(IList<ExplanationTableItem> explanationTable)
        {
            foreach (var col in columns.Keys.Where(c => (c as ColValHead != null)))
            {
                // The explanation list is shared across builders. Contains keeps each item listed
                // once.
                if (!explanationTable.Contains((col as ColValHead).explanationTableItem))
                {
                    explanationTable.Add((col as ColValHead).explanationTableItem);
                }
            }
        }
        
        /// <summary>
        /// Returns array of strings which describe header of data reported in main table
        /// </summary>
        /// <returns>Array of strings</returns>
        public string[] GetHeaderArray()
        {
            // GetString(true) is used here, while the explanation and design tables use
            // GetString(false).
            return columns.Keys.Where(c => c.TableType == TableType.MainTable).Select(el => el.GetString(true)).ToArray<string>();
        }

        /// <summary>
        /// Returns array of strings which describe value of data reported in main table
        /// </summary>
        /// <returns>Array of cell values and cell attributes in main table</returns>
        public Tuple<string, string>[] GetColumnValuesArray()
        {
            return columnValues.ToArray<Tuple<string, string>>();
        }

        /// <summary>
        /// Returns array of unssigned values describing the connection check
        /// </summary>
        /// <returns>Array of cell values and cell attributes in main table</returns>
        public object[] GetUnassignedColumnValuesArray()
        {
            return unassignedColumnValues.ToArray<object>();
        }

        #endregion methods
        #region private methods
        //changes zero values for values that should be calculated but are NOT -> they are converted to double.NaN value
        private void ConvertNonCalculatedValues(ref object value)
        {
            //convert zero values to not calculated values
            if (value is double)
            {
                // Only a boxed double exactly equal to zero (including -0.0) is changed. Zero
                // integers and other types pass through unchanged.
                if ((double) value == 0)
                {
                    value = double.NaN;
                }
            }
        }


        #endregion
    }
}
