/*
 * Supplies ordered lists of country design codes for a frame editor and a connection editor, and
 * picks a starting design code and unit system from the current thread culture name. Both list
 * builders return a fresh list per call and share no state, so they can be called in any order.
 */
using System.Collections.Generic;
using CI;

namespace SyneLin.WsBase.Settings
{
    public class DesignCodeFilterFactory
    {
        /// <summary>
        /// Holds no state; every other member is static, so callers need no instance.
        /// </summary>
        public DesignCodeFilterFactory()
        {
        }

        /// <summary>
        /// List order is the editor's display order, and the first entry is selected when no
        /// default code is given.
        /// </summary>
        public static IList<CountryCode> CreateFilterForFrame()
        {
            // A new list is built on each call, so a caller that edits its copy does not affect
            // later calls.
            var converter = new List<CountryCode>();
            converter.Add(CountryCode.D_DEFAULT);
            converter.Add(CountryCode.D_SLOVAKIA);
            return converter;
        }
        /// <summary>
        /// Same ordering rule as the frame filter, so D_AMERICAN is the first entry here.
        /// </summary>
        public static IList<CountryCode> CreateFilterForConnection()
        {
            // Eight entries, with D_AMERICAN at index 0 and D_DEFAULT second.
            var converter = new List<CountryCode>();
            converter.Add(CountryCode.D_AMERICAN);
            converter.Add(CountryCode.D_DEFAULT);
            converter.Add(CountryCode.D_CANADA);
            converter.Add(CountryCode.D_AUSTRALIA);
            converter.Add(CountryCode.D_RU);
            converter.Add(CountryCode.D_CHINA);
            converter.Add(CountryCode.D_INDIA);
            converter.Add(CountryCode.D_HK);
            return converter;
        }

        //resolve default DesignCode and unit
        public static void ResolveDefaultCodeAndUnit(IList<CountryCode> codes, out CountryCode code, out CI.Units.EUnitSystem unit)
        {
            // Matches the exact, case-sensitive culture name, so "en-GB" or the neutral "es" take
            // the default branch with D_DEFAULT and SI.
            switch (System.Globalization.CultureInfo.CurrentCulture.Name)
            {
                // This group includes "pt-BR" and "es-ES", so a user whose culture is "es-ES" gets
                // D_AMERICAN with US imperial units.
                case "en-US":
                case "pt-BR":
                case "es-AR":
                case "es-BO":
                case "es-CL":
                case "es-CO":
                case "es-CR":
                case "es-DO":
                case "es-EC":
                case "es-SV":
                case "es-GT":
                case "es-HN":
                case "es-MX":
                case "es-NI":
                case "es-PA":
                case "es-PY":
                case "es-PE":
                case "es-PR":
                case "es-ES":
                case "es-UY":
                case "es-VE":
                    code = CountryCode.D_AMERICAN;
                    // Only this branch yields non-SI units; all others, the default included, set
                    // EUS_SI.
                    unit = CI.Units.EUnitSystem.EUS_ImperialUS;
                    break;
                // Both the English and French Canadian cultures map to the same code.
                case "en-CA":
                case "fr-CA":
                    code = CountryCode.D_CANADA;
                    unit = CI.Units.EUnitSystem.EUS_SI;
                    break;
                case "ru-RU":
                    code = CountryCode.D_RU;
                    unit = CI.Units.EUnitSystem.EUS_SI;
                    break;
                case "en-IN":
                case "hi-IN":
                    code = CountryCode.D_INDIA;
                    unit = CI.Units.EUnitSystem.EUS_SI;
                    break;
                case "zh-HK":
                    code = CountryCode.D_HK;
                    unit = CI.Units.EUnitSystem.EUS_SI;
                    break;
                case "zh-CN":
                    code = CountryCode.D_CHINA;
                    unit = CI.Units.EUnitSystem.EUS_SI;
                    break;
                // No branch yields D_SLOVAKIA or D_AUSTRALIA, so cultures such as "sk-SK" or
                // "en-AU" end up here with D_DEFAULT.
                default:
                    code = CountryCode.D_DEFAULT;
                    unit = CI.Units.EUnitSystem.EUS_SI;
                    break;
            }
        }
    }
}
