/*
 * Tension and shear formula strings for slip-resistant bolts; the signatures match the plain bolt
 * generator's, so a class implementing both needs explicit implementations to differ.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt
{
    public interface ISlipResistantBoltFormulasGeneratorAISC
    {
        string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);

        string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil us);
    }
}
