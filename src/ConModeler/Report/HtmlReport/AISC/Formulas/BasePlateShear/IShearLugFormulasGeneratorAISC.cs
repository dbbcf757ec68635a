/*
 * Produces formula strings for shear lug bearing capacity and breakout, both taking base plate
 * shear check result data and a formula utility.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
    public interface IShearLugFormulasGeneratorAISC
    {
        string GetBearingCapacityFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S);

        string GetShearLugBreakoutCheckFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S);
    }
}
