/*
 * Wraps a weld check result so a report can show its thickness values as weld-symbol text in a
 * chosen culture. The constructor copies the source data into the adapter and builds a converter
 * from the source's weld type and contact flag. Both string properties then pass their raw value
 * through that converter.
 */
using System;
using System.Text;
using SyneLin.Connections.Data;
using PrideZa.ReportTools;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using System.Globalization;
using ConModeler.ConnectionPlugIn;

namespace ConModeler.Report.HtmlReport
{
    public class WeldCheckResDataAdapter : WeldCheckResData
    {
        private WeldThicknessConverter wtConv;
        private CultureInfo requiredCulture;
        
        public WeldCheckResDataAdapter(WeldCheckResData src, CultureInfo requiredCulture)
        {
            WeldCheckResData.Copy(src, this);
            wtConv = new WeldThicknessConverter(src.WeldType2, src.WeldWithContact);
            this.requiredCulture = requiredCulture;
        }

        public string DesignedThicknessStr
        {
            get 
            {
                // No converter parameter is passed, so the signOnly branch is never taken. A null
                // result, which the converter gives for non-double input, is returned as null.
                object formatted = wtConv.Convert(DesignedThickness, typeof(string), null, requiredCulture);
                if (formatted == null)
                {
                    return null;
                }
                return formatted.ToString();
            }
        }

        public string LegSizeStr
        {
            get 
            {
                object formatted = wtConv.Convert(LegSize, typeof(string), null, requiredCulture);
                if (formatted == null)
                {
                    return null;
                }
                return formatted.ToString();
            }
        }

    }
}
