using System.Globalization;
using System.Windows.Data;
using PrideZa.ReportTools;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionBasicTypes.Check.Formulas
{
    /// <summary>
    /// Writes the formulas of one kind of check of a code (a bolt's, a weld's ...) for a check result,
    /// as the report's detail chapters show them: each value in the user's units through the unit
    /// converters' wrapper.
    /// </summary>
    public abstract class FormulasGenerator : IFormulaStringUtil
    {
        /// <summary>
        /// The unit converters every generator writes its values with.
        /// </summary>
        public static IUnitConverterWrapper UnitConverterWrapper { get; set; }

        protected TexGenerator texGenerator = new TexGenerator();

        /// <summary>
        /// The code whose formulas are written.
        /// </summary>
        public CodeType CodeType { get; set; }

        public string ForceUnitStr { get; private set; }

        public string StressUnitStr { get; private set; }

        public string AreaUnitStr { get; private set; }

        public string LengthUnitStr { get; private set; }

        public string ThicknessUnitStr { get; private set; }

        public string MomentUnitStr { get; private set; }

        /// <summary>
        /// The formulas of the check of the result.
        /// </summary>
        public abstract string GetFormulas(IBaseCheckResData results);

        /// <summary>
        /// The code the generator writes for.
        /// </summary>
        public CodeType GetCurrentObjCodeType()
        {
            return CodeType;
        }

        /// <summary>
        /// Reads the units' labels from the unit converters.
        /// </summary>
        public void InitializeFormulaUnitStr()
        {
            ForceUnitStr = Sign(UnitConverterWrapper?.ForceConverter);
            StressUnitStr = Sign(UnitConverterWrapper?.StressConverter);
            AreaUnitStr = Sign(UnitConverterWrapper?.AreaConverter);
            LengthUnitStr = Sign(UnitConverterWrapper?.LengthConverter);
            ThicknessUnitStr = Sign(UnitConverterWrapper?.ThicknessConverter);
            MomentUnitStr = Sign(UnitConverterWrapper?.BendMomentConverter);
        }

        public string ToStr(double value, ConverterType converterType)
        {
            IValueConverter converter = Converter(converterType);
            if (converter == null)
            {
                return value.ToString(converterType == ConverterType.FixedWidth ? "F1" : "0.###", CultureInfo.CurrentCulture);
            }

            return converter.Convert(value, typeof(string), null, CultureInfo.CurrentCulture)?.ToString();
        }

        public string ToStr(double value, bool noUnit)
        {
            return ToStr(value, noUnit ? ConverterType.NoUnit : ConverterType.Force);
        }

        /// <summary>
        /// A note in place of formulas: its title and its text.
        /// </summary>
        protected string GetFormulasInfoMessage(string title, string message)
        {
            var block = new FormulasBlock();
            block.NewHeader(title);
            block.NewPlainHtml(message);
            return block.GetFormulasBlock();
        }

        private static IValueConverter Converter(ConverterType converterType)
        {
            IUnitConverterWrapper units = UnitConverterWrapper;
            if (units == null)
            {
                return null;
            }

            switch (converterType)
            {
                case ConverterType.Force:
                    return units.ForceConverter;
                case ConverterType.Stress:
                    return units.StressConverter;
                case ConverterType.Area:
                    return units.AreaConverter;
                case ConverterType.Length:
                    return units.LengthConverter;
                case ConverterType.Thickness:
                    return units.ThicknessConverter;
                case ConverterType.Angle:
                    return units.AngleConverter;
                case ConverterType.CheckValue:
                    return units.CheckValueConverter;
                case ConverterType.Moment:
                    return units.BendMomentConverter;
                case ConverterType.Temperature:
                    return units.TemperatureConverter;
                case ConverterType.NoUnit:
                    return units.CoeffConverter;
                default:
                    return null;
            }
        }

        private static string Sign(IValueConverter converter)
        {
            return converter?.Convert(1.0, typeof(string), "signOnly", CultureInfo.CurrentCulture)?.ToString() ?? string.Empty;
        }
    }
}
