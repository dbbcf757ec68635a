using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.SNIP
{
    /// <summary>
    /// The formulas of a bolt's checks by SP 16.13330: its tension, shear and bearing resistances against their effects, and their interaction.
    /// </summary>
    public class BoltFormulasSNIP : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BoltCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.TensionCheck, "SP 16.13330 14.2.9", "N_{bt}", ctx.BoltTensionResistance, "N", ctx.BoltTensionForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.ShearCheck, "SP 16.13330 14.2.9", "N_{bs}", ctx.BoltShearResistance, "Q", ctx.BoltShearForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.BearCheck, "SP 16.13330 14.2.9", "N_{bp}", ctx.BoltBearingResistance, "Q", ctx.BoltBearingForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Interaction(this, Explanations.InteractionCheck, "SP 16.13330 14.2.11", "N/N_{bt} + Q/N_{bs}", ctx.InteractionTensionShear));
            return texGenerator.GetHtmlContent();
        }
    }
}
