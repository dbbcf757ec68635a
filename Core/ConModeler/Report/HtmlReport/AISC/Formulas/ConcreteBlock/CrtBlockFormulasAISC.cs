using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock
{
    /// <summary>
    /// The formulas of a concrete block's bearing check by AISC 360 by the generator of the American subcode the checks ran with (LRFD or ASD).
    /// </summary>
    public class CrtBlockFormulasAISC : FormulasGenerator
    {
        private readonly ICrtBlockFormulasGeneratorAISC generator = AiscSubcodeFormulasFactory.GetFormulasGenerator<ICrtBlockFormulasGeneratorAISC>();

        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (ConcreteBlockCheckResData)results;
            texGenerator = new PrideZa.ReportTools.TexGenerator();
            texGenerator.AddCalculationDescription(generator.GetConcreteBlockCompressiveResistanceFormula(ctx, this));
            return texGenerator.GetHtmlContent();
        }
    }
}
