using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.EN
{
    /// <summary>
    /// The formulas of an anchor's checks by EN 1992-4 (ETAG 001 Annex C): its steel and concrete
    /// cone resistance in tension, its steel, pry-out and edge resistance in shear and their
    /// interaction, as CheckEquationsFactory writes them.
    /// </summary>
    public class AnchorFormulasEN : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BaseCheckResData)results;
            texGenerator = new PrideZa.ReportTools.TexGenerator();
            foreach (var equation in new[] { CheckEquationsFactory.EqEN.Tab34_FtRd_bolt, CheckEquationsFactory.EqEN.ETAG_5224_NRdc, CheckEquationsFactory.EqEN.ETAG_5232_Vrds, CheckEquationsFactory.EqEN.ETAG_5233_Vrdcp, CheckEquationsFactory.EqEN.ETAG_5234_Vrdc, CheckEquationsFactory.EqEN.ETAG_524_InteractUtts })
            {
                texGenerator.AddCalculationDescription(CheckEquationsFactory.Equation(equation, ctx, true));
            }

            return texGenerator.GetHtmlContent();
        }
    }
}
