/*
 * Builds formula strings for stand-off anchor checks from bolt check result data, covering each
 * capacity and the steel and concrete linear interactions. Every method takes the result data and
 * a formula string utility and returns text.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Anchors
{
    public interface IStandOffAnchorFormulasGeneratorAISC
    {
        string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us);

        string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us);

        string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us);

        string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil us);

        string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S);

        string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil us);
    }
}
