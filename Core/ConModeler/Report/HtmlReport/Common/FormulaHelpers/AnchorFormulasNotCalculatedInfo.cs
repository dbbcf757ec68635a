using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.Common.FormulaHelpers
{
    /// <summary>
    /// The formulas of anchors for a code whose checks do not calculate them: the note that the
    /// anchors are not checked by the code.
    /// </summary>
    public class AnchorFormulasNotCalculatedInfo : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            texGenerator = new PrideZa.ReportTools.TexGenerator();
            texGenerator.AddCalculationDescription(GetFormulasInfoMessage(Explanations.AnchorCheck, Explanations.AnchorsNotCalculated));
            return texGenerator.GetHtmlContent();
        }
    }
}
