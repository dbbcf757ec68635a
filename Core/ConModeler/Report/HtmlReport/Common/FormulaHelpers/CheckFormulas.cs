using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.Common.FormulaHelpers
{
    /// <summary>
    /// The formula blocks of a check that compares a resistance with the effect it carries, and of
    /// an interaction of unity checks, as the codes' formula generators write them: the check's
    /// title and code reference, the comparison with its values in the user's units, and the
    /// resulting unity check.
    /// </summary>
    public static class CheckFormulas
    {
        /// <summary>
        /// resistance (its symbol and value) against the effect; the relation is "greater than or
        /// equal to" while the effect does not exceed the resistance.
        /// </summary>
        public static string Resistance(IFormulaStringUtil s, string title, string reference, string resistanceSymbol, double resistance, string effectSymbol, double effect, ConverterType type, string unit)
        {
            string relation = effect <= resistance ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            var block = new FormulasBlock();
            block.NewHeader(title, reference);
            block.NewEquation(resistanceSymbol + " =", s.ToStr(resistance, type), unit, relation, effectSymbol + " =", s.ToStr(effect, type), unit);
            block.NewEquation("U_t = " + effectSymbol + " / " + resistanceSymbol + " =", s.ToStr(resistance != 0 ? effect / resistance : 0, ConverterType.NoUnit), null);
            block.NewBlankLine(1);
            return block.GetFormulasBlock();
        }

        /// <summary>
        /// An interaction of unity checks (its expression and value) against 1.
        /// </summary>
        public static string Interaction(IFormulaStringUtil s, string title, string reference, string expression, double value)
        {
            string relation = value <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
            var block = new FormulasBlock();
            block.NewHeader(title, reference);
            block.NewEquation(expression + " =", s.ToStr(value, ConverterType.NoUnit), null, relation, "1", null, null);
            block.NewBlankLine(1);
            return block.GetFormulasBlock();
        }

        /// <summary>
        /// A note in place of a check's formulas.
        /// </summary>
        public static string Note(string title, string message)
        {
            var block = new FormulasBlock();
            block.NewHeader(title);
            block.NewPlainHtml(message);
            return block.GetFormulasBlock();
        }
    }
}
