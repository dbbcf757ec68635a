using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock
{
    /// <summary>
    /// The formulas of a concrete block's bearing check by AISC 360 J8 and ACI 318 22.8, by the ASD method: each resistance is shown as R_n / Omega.
    /// </summary>
    public class CrtBlockFormulasASD : ICrtBlockFormulasGeneratorAISC
    {
        public string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx, IFormulaStringUtil us)
        {
            return CheckFormulas.Resistance(us, Explanations.ConcreteBlockCheck, AiscSubcodeFormulasFactory.GetCodeRefString("ConcreteBlockASD"), "f_{p,max} / \\Omega", ctx.CrtBearingStrength, "f_p", ctx.AverageStress, ConverterType.Stress, us.StressUnitStr);
        }
    }
}
