using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Bolt
{
    /// <summary>
    /// The formulas of a bolt's checks by AISC 360 J3.6 to J3.10: tension, shear, bearing and their interaction, by the ASD method: each resistance is shown as R_n / Omega.
    /// </summary>
    public class BoltFormulasASD : IBoltFormulasGeneratorAISC
    {
        public string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.TensionCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BoltTensionASD"), "R_n / \\Omega", ctx.BoltTensionResistance, "F_t", ctx.BoltTensionForce, ConverterType.Force, us.ForceUnitStr);
        }

        public string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.ShearCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BoltShearASD"), "R_n / \\Omega", ctx.BoltShearResistance, "V", ctx.BoltShearForce, ConverterType.Force, us.ForceUnitStr);
        }

        public string GetBoltBearingResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.BearCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BoltBearASD"), "R_n / \\Omega", ctx.BoltBearingResistance, "V", ctx.BoltBearingForce, ConverterType.Force, us.ForceUnitStr);
        }

        public string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Interaction(us, Explanations.InteractionCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BoltInteractionASD"), "U_t", ctx.InteractionTensionShear);
        }
    }
}
