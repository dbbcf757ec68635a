/*
 * Renders a fraction as an HTML table with the numerator cell in one row above the denominator
 * cell, styled by the mf-frac classes.
 */
namespace Pelvilor.Common.Html
{
    public class Fraction : IFormulaPart
    {
        /// <summary>
        /// Both strings are wrapped as Variable parts.
        /// </summary>
        public Fraction(string nominator, string denominator)
        {
            Nominator = new Variable(nominator);
            Denominator = new Variable(denominator);
        }

        public Fraction(IFormulaPart nominator, IFormulaPart denominator)
        {
            Nominator = nominator;
            Denominator = denominator;
        }

        public IFormulaPart Denominator { get; set; }

        public IFormulaPart Nominator { get; set; }

        public override string ToString()
        {
            // Each part is written through its own ToString, so a Fraction nested inside another
            // produces a nested table, and a null part leaves its cell empty.
            return $@"<table class=mf-frac><tr><td class=mf-frac-nom>{Nominator}</td></tr><tr><td class=mf-frac-denom>{Denominator}</td></tr></table>";
        }
    }
}
