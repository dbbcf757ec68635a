using System.Text;

namespace PrideZa.ReportTools
{
    /// <summary>
    /// Gathers a check's formula blocks (FormulasBlock's HTML, whose equations the report's page
    /// typesets) into one piece of the report.
    /// </summary>
    public class TexGenerator
    {
        private readonly StringBuilder content = new StringBuilder();

        public void AddCalculationDescription(string description)
        {
            content.Append(description);
        }

        public string GetHtmlContent()
        {
            return "<div class=\"formulas\">" + content + "</div>";
        }
    }
}
