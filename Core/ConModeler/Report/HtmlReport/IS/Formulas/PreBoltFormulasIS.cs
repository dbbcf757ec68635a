using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.IS.Formulas
{
    /// <summary>
    /// The formulas of a preloaded bolt's checks by IS 800: its tension and slip resistances against their effects, and their interaction.
    /// </summary>
    public class PreBoltFormulasIS : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BoltCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.TensionCheck, "IS 800 10.3.5", "T_{db}", ctx.BoltTensionResistance, "T_b", ctx.BoltTensionForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.SlipCheck, "IS 800 10.4.3", "V_{dsf}", ctx.BoltShearResistance, "V_{sf}", ctx.BoltShearForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Interaction(this, Explanations.InteractionCheck, "IS 800 10.3.6", "(V_{sb}/V_{db})^2 + (T_b/T_{db})^2", ctx.InteractionTensionShear));
            return texGenerator.GetHtmlContent();
        }
    }
}
