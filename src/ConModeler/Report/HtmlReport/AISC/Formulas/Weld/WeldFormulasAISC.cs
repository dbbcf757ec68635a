/*
 * Produces the HTML formula section for one weld check result. The resistance formulas come from
 * the LRFD or ASD generator that AiscSubcodeFormulasFactory returns for the subcode in effect when
 * this object is constructed. GetFormulas stores the result in ctx, which both private helpers
 * read, so they can only run after it has been set.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check;
using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Weld
{
	public class WeldFormulasAISC : FormulasGenerator
	{
		private WeldCheckResData ctx { get; set; }

		private IWeldFormulasGeneratorAISC weldFormulasGenerator { get; set; }

		public WeldFormulasAISC()
		{
			weldFormulasGenerator = AiscSubcodeFormulasFactory.GetFormulasGenerator<IWeldFormulasGeneratorAISC>();
		}

		private string GetWeldResistanceFormula()
		{
			return weldFormulasGenerator.GetWeldResistanceFormula(ctx, this);
		}

		private string GetBaseMetalResistanceFormula()
		{
			return weldFormulasGenerator.GetBaseMetalResistanceFormula(ctx, this);
		}

		public override string GetFormulas(IBaseCheckResData results)
		{
			ctx = results as WeldCheckResData;

			texGenerator = new PrideZa.ReportTools.TexGenerator();
			// A butt weld gets only the shared butt weld description and returns early, with no
			// resistance, base metal or detailing output.
			if (ctx.IsButtWeld)
			{
				texGenerator.AddCalculationDescription(CommonFormulas.GetButtWeldFormulaInfo());
				return texGenerator.GetHtmlContent();
			}
			texGenerator.AddCalculationDescription(GetWeldResistanceFormula());
			if (this.ctx.BaseMetalCapacity)
				texGenerator.AddCalculationDescription(GetBaseMetalResistanceFormula());

			// The detailing message is added only when the detailing check did not pass and error
			// details are present.
			if (!this.ctx.Detailing && ctx.DetailingErrorsInfo != null)
				texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, ConnectorType.Weld, base.CodeType));
			return texGenerator.GetHtmlContent();

		}
	}

}
