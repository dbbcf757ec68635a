/*
 * Produces formula text for bolt checks, covering tension, shear and bearing and their
 * tension-shear interaction, each from bolt check result data and a formula string utility.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Bolt
{
    public interface IBoltFormulasGeneratorAISC
    {
        string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);

        string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);

        string GetBoltBearingResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);

        string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);
    }
}
