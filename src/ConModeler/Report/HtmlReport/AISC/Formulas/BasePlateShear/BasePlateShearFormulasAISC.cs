/*
 * Builds the formula section of the AISC base-plate shear check report as HTML. GetFormulas stores
 * the check result in ctx and starts a fresh TexGenerator. Without a shear lug, it adds the
 * friction resistance block from the generator that the factory supplied at construction. With a
 * shear lug, it adds either the lug bearing and breakout blocks or an ASD note. The result must be
 * stored in ctx before GetBasePlateShearResistanceFormula runs, because that method reads ctx.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
    public class BasePlateShearFormulasAISC : FormulasGenerator
    {
        /// <summary>
        /// Set on each GetFormulas call; if the results are not BasePlateShearCheckResData, the
        /// as-cast leaves it null and reading ShearIronApplied then throws.
        /// </summary>
        private BasePlateShearCheckResData ctx { get; set; }

        private IBasePlateShearFormulasGeneratorAISC basePlateShearFormulasGenerator;

        public BasePlateShearFormulasAISC()
        {
            // Resolved once in the constructor, so this instance keeps using the same subcode
            // implementation on every later GetFormulas call.
            basePlateShearFormulasGenerator = AiscSubcodeFormulasFactory.GetFormulasGenerator<IBasePlateShearFormulasGeneratorAISC>();
        }

        private string GetBasePlateShearResistanceFormula()
        {
            // Passes this object as the IFormulaStringUtil, so the generator formats numbers and
            // units through it.
            return basePlateShearFormulasGenerator.GetBasePlateShearResistanceFormula(ctx, this);
        }

        public override string GetFormulas(IBaseCheckResData results)
        {
            ctx = results as BasePlateShearCheckResData;

            // A new generator on every call keeps blocks from an earlier result out of this
            // report.
            texGenerator = new PrideZa.ReportTools.TexGenerator();

            // The friction resistance block appears only when no shear iron (lug) is applied.
            if (!ctx.ShearIronApplied)
            {
                texGenerator.AddCalculationDescription(GetBasePlateShearResistanceFormula());
            }
            else
            {
                // Shear lug formulas are generated only for the LRFD subcodes (AISC14LRFD and
                // AISC36016_LRFD), the ones AiscSubcodeFormulasFactory has a shear lug generator for.
                // The ASD subcodes get an informational note instead.
                if (CheckDispatcherExternal.AiscSubcode == SyneLin.WsLibCssService.AmericanSubcode.AISC14LRFD
                    || CheckDispatcherExternal.AiscSubcode == SyneLin.WsLibCssService.AmericanSubcode.AISC36016_LRFD)
                {
                    var generator = AiscSubcodeFormulasFactory.GetFormulasGenerator<IShearLugFormulasGeneratorAISC>();

                    texGenerator.AddCalculationDescription(generator.GetBearingCapacityFormula(ctx, this));
                    texGenerator.AddCalculationDescription(generator.GetShearLugBreakoutCheckFormula(ctx, this));
                }
                else
                {
                    texGenerator.AddCalculationDescription(GetFormulasInfoMessage(Explanations.AiscAsdDesignNote, Explanations.AiscAsdShearLugInfo));
                }
            }

            // Returns the HTML of whichever branch ran, so each call yields exactly one variant.
            return texGenerator.GetHtmlContent();

        }
    }
}
