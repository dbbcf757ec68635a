/*
 * Produces the concrete block compressive resistance formula text from its check result data and a
 * formula utility.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock
{
    public interface ICrtBlockFormulasGeneratorAISC
    {
        string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx, IFormulaStringUtil us);
    }
}
