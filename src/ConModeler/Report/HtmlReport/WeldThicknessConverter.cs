/*
 * Turns a weld thickness into display text by wrapping the unit-converted number in weld symbols
 * chosen by weld type and contact flag. It is a one-way value converter: ConvertBack always
 * throws.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Globalization;
using CI.Common.UnitConverters;
using SyneLin.Connections.Data;

namespace ConModeler.Report.HtmlReport
{
    public class WeldThicknessConverter : IValueConverter
    {
        private ThicknessUnitConverter plc = new ThicknessUnitConverter();

        private WeldTypeCode weldType;
        private bool weldContact;

        /// <summary>
        /// With this constructor the contact flag stays false, so only the plain symbols are used.
        /// </summary>
        public WeldThicknessConverter(WeldTypeCode weldType)
        {
            this.weldType = weldType;
        }

        public WeldThicknessConverter(WeldTypeCode weldType, bool weldContact)
        {
            this.weldType = weldType;
            this.weldContact = weldContact;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {            
            // The signOnly parameter skips symbol wrapping and returns the thickness converter's
            // result directly, even for non-double values.
            if (parameter != null && parameter.ToString() == "signOnly")
            {
                return plc.Convert(value, typeof(string), parameter, culture);          
            }

            if (!weldContact)
            {
                if (value is double)
                {
                    if (weldType == WeldTypeCode.None)
                        return "-";

                    // Double bevel is tested before square butt, so a type with both flags gets
                    // the double-bevel form. For example, a double-bevel weld puts the converted
                    // number between ◢ and ◣, while square butt shows the number alone.
                    string ret = "◢ {0}";
                    if (weldType.HasFlag(WeldTypeCode.DoubleBevel))
                        ret = "◢ {0} ◣";
                    else if (weldType.HasFlag(WeldTypeCode.SquareButt))
                        ret = "{0}";
                    return string.Format(ret, plc.Convert(value, typeof(string), parameter, culture));
                }
            }
            else
            {
                if (value is double)
                {
                    if(weldType == WeldTypeCode.None)
                        return "-";

                    // Same choice as the no-contact branch, with the ⬇ contact mark added beside
                    // each bevel symbol.
                    string ret = "◢⬇ {0}";
                    if (weldType.HasFlag(WeldTypeCode.DoubleBevel))
                        ret = "◢⬇ {0} ⬇◣";
                    else if (weldType.HasFlag(WeldTypeCode.SquareButt))
                        ret = "{0}";
                    return string.Format(ret, plc.Convert(value, typeof(string), parameter, culture));
                }
            }

            // Outside the signOnly case, any value that is not a double yields null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
