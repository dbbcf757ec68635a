using System.Globalization;
using System.Threading;

namespace Pelvilor.Common
{
    /// <summary>
    /// Switches the language the program's texts are shown in.
    /// </summary>
    public class LanguageSwitchViewModel
    {
        /// <summary>
        /// Stores the language in the shared settings and shows the texts of this thread in it.
        /// </summary>
        public static void ChangeDisplayLanguage(int language)
        {
            string culture = ((Languages)language).ToString();
            Properties.SharedSettings.Default.UICulture = culture;
            Properties.SharedSettings.Default.Save();
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
        }
    }
}
