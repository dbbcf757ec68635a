using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Bolt
{
    /// <summary>
    /// The formulas of a bolt's checks by AISC 360 by the generator of the American subcode the checks ran with (LRFD or ASD).
    /// </summary>
    public class BoltFormulasAISC : FormulasGenerator
    {
        private readonly IBoltFormulasGeneratorAISC generator = AiscSubcodeFormulasFactory.GetFormulasGenerator<IBoltFormulasGeneratorAISC>();

        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BoltCheckResData)results;
            texGenerator = new PrideZa.ReportTools.TexGenerator();
            texGenerator.AddCalculationDescription(generator.GetBoltTensileResistanceFormula(ctx, this));
            texGenerator.AddCalculationDescription(generator.GetBoltShearResistanceFormula(ctx, this));
            texGenerator.AddCalculationDescription(generator.GetBoltBearingResistanceFormula(ctx, this));
            texGenerator.AddCalculationDescription(generator.GetInteractionTensionShearResistanceFormula(ctx, this));
            return texGenerator.GetHtmlContent();
        }
    }
}
