/*
 * Pairs a header text with an optional converter. ToString asks the converter for only its unit
 * sign, by converting 0.0 with "signOnly", then joins sign and header through
 * StringExtendUnit.FormatUnit, passing an empty sign when no converter is set.
 */
using SyneLin.Common;
using System;
using System.Text;
using System.Windows.Data;

namespace SyneLin.WsBase
{
    public class ConvertedHeader
    {
        public ConvertedHeader()
        {

        }
        public string Header { get; set; }
        public IValueConverter Converter { get; set; }

        public override string ToString()
        {
            string symbol = string.Empty;
            if (Converter != null)
            {
                symbol = (string)Converter.Convert(0.0, typeof(string), "signOnly", null);
            }
            return StringExtendUnit.FormatUnit(symbol, Header);
        
        }

    }
}
