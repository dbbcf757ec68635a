using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Anchors
{
    /// <summary>
    /// The formulas of a stand-off anchor's checks by AISC 360 H1 and ACI 318 17: its axial, shear and bending capacities and their interactions, by the ASD method: each resistance is shown as R_n / Omega.
    /// </summary>
    public class StandOffAnchorFormulasASD : IStandOffAnchorFormulasGeneratorAISC
    {
        public string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.TensionCheck, AiscSubcodeFormulasFactory.GetCodeRefString("AnchorTensionASD"), "R_n / \\Omega", ctx.BoltTensionResistance, "N", ctx.BoltTensionForce, ConverterType.Force, us.ForceUnitStr);
        }

        public string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.CompressionCheck, AiscSubcodeFormulasFactory.GetCodeRefString("AnchorCompressionASD"), "R_n / \\Omega", ctx.BoltTensionResistance, "N", ctx.BoltTensionForce, ConverterType.Force, us.ForceUnitStr);
        }

        public string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.ShearCheck, AiscSubcodeFormulasFactory.GetCodeRefString("AnchorShearASD"), "R_n / \\Omega", ctx.BoltShearResistance, "V", ctx.BoltShearForce, ConverterType.Force, us.ForceUnitStr);
        }

        public string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Interaction(us, Explanations.BendingCheck, AiscSubcodeFormulasFactory.GetCodeRefString("AnchorBendingASD"), "U_{t,M}", ctx.UnityCheckShear);
        }

        public string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Interaction(us, Explanations.InteractionCheck, AiscSubcodeFormulasFactory.GetCodeRefString("AnchorInteractionASD"), "U_{t,N} + U_{t,M}", ctx.InteractionTensionShear);
        }

        public string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Interaction(us, Explanations.InteractionCheck, AiscSubcodeFormulasFactory.GetCodeRefString("AnchorInteractionASD"), "U_{t,N,c} + U_{t,V,c}", ctx.InteractionTensionShearAnchor);
        }
    }
}
