using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt
{
    /// <summary>
    /// The formulas of a slip-critical bolt's checks by AISC 360 J3.6 and J3.8: tension and slip, by the ASD method: each resistance is shown as R_n / Omega.
    /// </summary>
    public class SlipResistantBoltFormulasASD : ISlipResistantBoltFormulasGeneratorAISC
    {
        public string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.TensionCheck, AiscSubcodeFormulasFactory.GetCodeRefString("PreBoltTensionASD"), "R_n / \\Omega", ctx.BoltTensionResistance, "F_t", ctx.BoltTensionForce, ConverterType.Force, us.ForceUnitStr);
        }

        public string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.SlipCheck, AiscSubcodeFormulasFactory.GetCodeRefString("PreBoltShearASD"), "R_n / \\Omega", ctx.BoltShearResistance, "V", ctx.BoltShearForce, ConverterType.Force, us.ForceUnitStr);
        }
    }
}
