using System.Resources;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// A report table's column header that is a value's symbol (with its subscript) and unit: the
    /// column is explained by its symbol and the text of its resource key, and listed in the report's
    /// explanation table under its item. A code reference, where given, is read from the code's
    /// resources and shown with the explanation.
    /// </summary>
    public class ColValHead : IColumnHeader
    {
        public ColValHead(string symbol, string subscript, string unitSign, string resourceKey, ExplanationTableItem explanationTableItem, TableType tableType = TableType.MainTable, string explanation = null, ResourceManager codeReferences = null, string codeReferenceKey = null)
        {
            Symbol = symbol;
            Subscript = subscript;
            UnitSign = unitSign;
            ResourceKey = resourceKey;
            this.explanationTableItem = explanationTableItem;
            TableType = tableType;
            Explanation = explanation;
            CodeReferences = codeReferences;
            CodeReferenceKey = codeReferenceKey;
        }

        public ExplanationTableItem explanationTableItem;

        public string Symbol { get; }

        public string Subscript { get; }

        public string UnitSign { get; }

        public string ResourceKey { get; }

        public string Explanation { get; }

        public ResourceManager CodeReferences { get; }

        public string CodeReferenceKey { get; }

        public TableType TableType { get; set; }

        /// <summary>
        /// The symbol with its subscript, and with appendUnit its unit in brackets.
        /// </summary>
        public string GetString(bool appendUnit = true)
        {
            string text = string.IsNullOrEmpty(Subscript) ? Symbol : ProtocolHelpersCs.WriteSubscriptValue(Symbol, Subscript).ToHtmlString();
            if (appendUnit && !string.IsNullOrEmpty(UnitSign))
            {
                text += " [" + UnitSign + "]";
            }

            return text;
        }

        /// <summary>
        /// The column's meaning: its given explanation or the text of its resource key, then its
        /// code reference.
        /// </summary>
        public string GetExplanationString()
        {
            string text = Explanation ?? Properties.Resources.ResourceManager.GetString(ResourceKey, Properties.Resources.Culture) ?? ResourceKey;
            string reference = CodeReferenceKey == null ? null : CodeReferences?.GetString(CodeReferenceKey);
            return string.IsNullOrEmpty(reference) ? text : text + " - " + reference;
        }
    }
}
