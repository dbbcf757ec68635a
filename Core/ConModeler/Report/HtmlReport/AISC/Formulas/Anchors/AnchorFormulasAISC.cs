using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Anchors
{
    /// <summary>
    /// The formulas of an anchor's checks by AISC 360 and ACI 318 17 (its tension, shear and their interaction) by the generator of the American subcode the checks ran with (LRFD or ASD).
    /// </summary>
    public class AnchorFormulasAISC : FormulasGenerator
    {
        private readonly IStandOffAnchorFormulasGeneratorAISC generator = AiscSubcodeFormulasFactory.GetFormulasGenerator<IStandOffAnchorFormulasGeneratorAISC>();

        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BoltCheckResData)results;
            texGenerator = new PrideZa.ReportTools.TexGenerator();
            texGenerator.AddCalculationDescription(generator.GetStandOffAnchorAxialTensileCapacityFormula(ctx, this));
            texGenerator.AddCalculationDescription(generator.GetStandOffAnchorShearCapacityFormula(ctx, this));
            texGenerator.AddCalculationDescription(generator.GetStandoffSteelLinearInteractionFormula(ctx, this));
            return texGenerator.GetHtmlContent();
        }
    }
}
