using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AUS
{
    /// <summary>
    /// The formulas of a preloaded bolt's checks by AS 4100: its tension and slip resistances against their effects, and their interaction.
    /// </summary>
    public class PreBoltFormulasAUS : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BoltCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.TensionCheck, "AS 4100 9.3.2.2", "\\phi N_{tf}", ctx.BoltTensionResistance, "N^*_{tf}", ctx.BoltTensionForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.SlipCheck, "AS 4100 9.3.3.1", "\\phi V_{sf}", ctx.BoltShearResistance, "V^*_{sf}", ctx.BoltShearForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Interaction(this, Explanations.InteractionCheck, "AS 4100 9.3.2.3", "(N^*_{tf}/\\phi N_{tf})^2 + (V^*_f/\\phi V_f)^2", ctx.InteractionTensionShear));
            return texGenerator.GetHtmlContent();
        }
    }
}
