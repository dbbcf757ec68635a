using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
    /// <summary>
    /// The formulas of a shear lug's checks by Design Guide 1 and ACI 318 17.5.2: the concrete's bearing and breakout, by the LRFD method: each resistance is shown as phi R_n.
    /// </summary>
    public class ShearLugFormulasGeneratorLRFD : IShearLugFormulasGeneratorAISC
    {
        public string GetBearingCapacityFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.ShearLugBearingCheck, AiscSubcodeFormulasFactory.GetCodeRefString("ShearLugBearingLRFD"), "\\phi_{br} P_{br}", ctx.Pbr, "V", ctx.V, ConverterType.Force, us.ForceUnitStr);
        }

        public string GetShearLugBreakoutCheckFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.ShearLugBreakoutCheck, AiscSubcodeFormulasFactory.GetCodeRefString("ShearLugBreakoutLRFD"), "\\phi V_{cb}", ctx.Vcb, "V", ctx.V, ConverterType.Force, us.ForceUnitStr);
        }
    }
}
