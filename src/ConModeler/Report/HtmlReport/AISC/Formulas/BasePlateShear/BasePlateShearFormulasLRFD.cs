/*
 * Renders the LRFD base-plate friction shear check as one HTML block. It shows φc·Vr = φc·μ·C
 * against the applied shear V, then lists φc, μ and C. The values come straight from the check
 * result. This block has the same layout as the ASD one, with φc from PhiC in place of Ωc.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
    public class BasePlateShearFormulasLRFD : IBasePlateShearFormulasGeneratorAISC
    {
        public BasePlateShearFormulasLRFD()
        {

        }

        public string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
        {
            // Sign choice: a unity check of 1.0 still counts as passing and shows "≥"; only values
            // above 1 show "<".
            string unityStr = ctx.UnityCheck <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock block = new FormulasBlock();
            block.NewHeader(Explanations.BaseShearCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BasePlateShearLRFD"));
            block.NewEquation("\\phi_c V_r = \\phi_c \\cdot \\mu \\cdot C =", S.ToStr(ctx.Vr, ConverterType.Force), S.ForceUnitStr,
                unityStr, "V =", S.ToStr(ctx.V, ConverterType.Force), S.ForceUnitStr);
            block.NewPlainHtml(Explanations.Where);
            block.AddNewExplanation("\\phi_c =", S.ToStr(ctx.PhiC, true), null, Explanations.PhiC);
            block.AddNewExplanation("\\mu =", S.ToStr(ctx.FrictionCoefficient, true), null, Explanations.FrictionCoeff);
            // C is labelled as the compressive force but takes its value from Nsd.
            block.AddNewExplanation("C =", S.ToStr(ctx.Nsd, ConverterType.Force), S.ForceUnitStr, Explanations.CompressiveForce);

            // Called only after all explanations have been added to the block.
            block.GetExplanations();
            block.NewBlankLine(1);

            return block.GetFormulasBlock();

        }
    }
}
