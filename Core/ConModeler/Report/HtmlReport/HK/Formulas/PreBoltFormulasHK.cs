using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.HK.Formulas
{
    /// <summary>
    /// The formulas of a preloaded bolt's checks by CoP 2011: its tension and slip resistances against their effects, and their interaction.
    /// </summary>
    public class PreBoltFormulasHK : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BoltCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.TensionCheck, "CoP 2011 9.3.5.4", "P_t", ctx.BoltTensionResistance, "F_t", ctx.BoltTensionForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.SlipCheck, "CoP 2011 9.3.6.2", "P_{sL}", ctx.BoltShearResistance, "F_s", ctx.BoltShearForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Interaction(this, Explanations.InteractionCheck, "CoP 2011 9.3.5.5", "F_s/P_s + F_t/P_t", ctx.InteractionTensionShear));
            return texGenerator.GetHtmlContent();
        }
    }
}
