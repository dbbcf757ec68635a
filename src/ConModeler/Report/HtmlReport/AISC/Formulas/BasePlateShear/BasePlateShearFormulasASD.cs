/*
 * Renders the ASD base-plate friction shear check as one HTML formula block. The block shows the
 * allowable resistance Vr/Ωc = μ·C against the applied shear V, then lists Ωc, μ and the
 * compressive force C. Every displayed value is read from the precomputed check result; nothing is
 * calculated here.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
    public class BasePlateShearFormulasASD : IBasePlateShearFormulasGeneratorAISC
    {
        public BasePlateShearFormulasASD()
        {

        }

        public string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
        {
            // The unity check picks the sign: 0.8 gives "≥" (resistance covers V), 1.2 gives "<".
            string unityStr = ctx.UnityCheck <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock block = new FormulasBlock();
            // The code reference key "BasePlateShearASD" is the only thing besides Ωc that differs
            // from the LRFD block.
            block.NewHeader(Explanations.BaseShearCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BasePlateShearASD"));
            block.NewEquation("\\frac{V_r}{\\Omega_c} = \\frac{\\mu \\cdot C}{\\Omega_c} =",S.ToStr(ctx.Vr, ConverterType.Force), S.ForceUnitStr,
                unityStr, "V =", S.ToStr(ctx.V, ConverterType.Force), S.ForceUnitStr);
            block.NewPlainHtml(Explanations.Where);
            block.AddNewExplanation("\\Omega_c =", S.ToStr(ctx.OmegaC, true), null, Explanations.OmegaC);
            block.AddNewExplanation("\\mu =", S.ToStr(ctx.FrictionCoefficient, true), null, Explanations.FrictionCoeff);
            // C is shown from Nsd, the axial compression the friction resistance depends on.
            block.AddNewExplanation("C =", S.ToStr(ctx.Nsd, ConverterType.Force), S.ForceUnitStr, Explanations.CompressiveForce);

            // Called only after all explanations have been added to the block.
            block.GetExplanations();
            block.NewBlankLine(1);

            return block.GetFormulasBlock();

        }
    }
}
