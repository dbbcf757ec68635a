using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Weld
{
    /// <summary>
    /// The formulas of a weld's checks by AISC 360 J2.4: the weld metal and the base metal, by the LRFD method: each resistance is shown as phi R_n.
    /// </summary>
    public class WeldFormulasLRFD : IWeldFormulasGeneratorAISC
    {
        public string GetWeldResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.WeldCheck, AiscSubcodeFormulasFactory.GetCodeRefString("WeldLRFD"), "\\phi R_n", ctx.Rnd, "F_n", ctx.Fn, ConverterType.Force, us.ForceUnitStr);
        }

        public string GetBaseMetalResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.BaseMetalCheck, AiscSubcodeFormulasFactory.GetCodeRefString("WeldBaseMetalLRFD"), "\\phi R_n", ctx.BaseMetalResistance, "F_n", ctx.Fn, ConverterType.Force, us.ForceUnitStr);
        }
    }
}
