/*
 * Produces the base plate shear resistance formula text from its check result data and a formula
 * string utility.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
    public interface IBasePlateShearFormulasGeneratorAISC
    {
        string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S);
    }
}
