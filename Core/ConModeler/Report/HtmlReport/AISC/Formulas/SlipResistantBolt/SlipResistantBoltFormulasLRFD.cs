using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt
{
    /// <summary>
    /// The formulas of a slip-critical bolt's checks by AISC 360 J3.6 and J3.8: tension and slip, by the LRFD method: each resistance is shown as phi R_n.
    /// </summary>
    public class SlipResistantBoltFormulasLRFD : ISlipResistantBoltFormulasGeneratorAISC
    {
        public string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.TensionCheck, AiscSubcodeFormulasFactory.GetCodeRefString("PreBoltTensionLRFD"), "\\phi R_n", ctx.BoltTensionResistance, "F_t", ctx.BoltTensionForce, ConverterType.Force, us.ForceUnitStr);
        }

        public string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.SlipCheck, AiscSubcodeFormulasFactory.GetCodeRefString("PreBoltShearLRFD"), "\\phi R_n", ctx.BoltShearResistance, "V", ctx.BoltShearForce, ConverterType.Force, us.ForceUnitStr);
        }
    }
}
