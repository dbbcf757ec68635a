/*
 * Adds weld stress explanation lines to a report formula block, but only in the OklRemdal user
 * mode. In any other mode the block is left unchanged.
 */
using SyneLin;
using SyneLin.WsBase;
using PrideZa.ReportTools;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using SyneLin.Connections.Data;
using SyneLin.Connections;

namespace ConModeler.Report.HtmlReport
{
    public static class FormulaHelper
    {
        public static void AddStresses(FormulasBlock formulasBlock, WeldCheckResData ctx, IFormulaStringUtil s)
        {
            if (SharedAppData.IsAppUserMode(AppUserModeType.OklRemdal))
            {                                
                // Each line pairs a LaTeX symbol with the stress at fixed width and the stress
                // unit. Perpendicular shear is read from Tauy and parallel shear from Taux.
                formulasBlock.AddNewExplanation("\\sigma_{\\perp} = ", s.ToStr(ctx.SigmaPerpendicular, ConverterType.FixedWidth), s.StressUnitStr, string.Empty, false, true);
                formulasBlock.AddNewExplanation("\\tau_{\\perp} = ", s.ToStr(ctx.Tauy, ConverterType.FixedWidth), s.StressUnitStr, string.Empty, false, true);
                formulasBlock.AddNewExplanation("\\tau_{\\parallel} = ", s.ToStr(ctx.Taux, ConverterType.FixedWidth), s.StressUnitStr, string.Empty, false, true);
            }
        }      

    }
    
}
