/*
 * Produces formula strings for weld resistance and base metal resistance from weld check result
 * data and a formula utility.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Weld
{
    public interface IWeldFormulasGeneratorAISC
    {
        string GetWeldResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil us);

        string GetBaseMetalResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil us);
    }
}
