using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock
{
    /// <summary>
    /// The formulas of a concrete block's bearing check by AISC 360 J8 and ACI 318 22.8, by the LRFD method: each resistance is shown as phi R_n.
    /// </summary>
    public class CrtBlockFormulasLRFD : ICrtBlockFormulasGeneratorAISC
    {
        public string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.ConcreteBlockCheck, AiscSubcodeFormulasFactory.GetCodeRefString("ConcreteBlockLRFD"), "\\phi f_{p,max}", ctx.CrtBearingStrength, "f_p", ctx.AverageStress, ConverterType.Stress, us.StressUnitStr);
        }
    }
}
