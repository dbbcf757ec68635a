using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt
{
    /// <summary>
    /// The formulas of a slip-critical bolt's checks by AISC 360 by the generator of the American subcode the checks ran with (LRFD or ASD).
    /// </summary>
    public class SlipResistantBoltFormulasAISC : FormulasGenerator
    {
        private readonly ISlipResistantBoltFormulasGeneratorAISC generator = AiscSubcodeFormulasFactory.GetFormulasGenerator<ISlipResistantBoltFormulasGeneratorAISC>();

        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BoltCheckResData)results;
            texGenerator = new PrideZa.ReportTools.TexGenerator();
            texGenerator.AddCalculationDescription(generator.GetBoltTensileResistanceFormula(ctx, this));
            texGenerator.AddCalculationDescription(generator.GetBoltShearResistanceFormula(ctx, this));
            return texGenerator.GetHtmlContent();
        }
    }
}
