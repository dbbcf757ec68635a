/*
 * Collects formula parts into a list, one part per call, so the finished builder is itself the
 * enumerable sequence of parts and needs no separate build step; every method follows the same
 * add-then-return pattern.
 */
using System.Collections.Generic;

namespace Pelvilor.Common.Html
{
    /// <summary>
    /// Each method appends one part and returns this, so calls chain and the call order is the
    /// rendering order.
    /// </summary>
    public class FormulaBuilder : List<IFormulaPart>
    {
        public FormulaBuilder Bracket(string bracket)
        {
            this.Add(new Bracket(bracket));
            return this;
        }

        public FormulaBuilder Constant(string value)
        {
            this.Add(new Constant(value));
            return this;
        }

        /// <summary>
        /// The given parts become a single entry, so chaining three parts adds one item to the
        /// list, not three, and the group can then be used wherever one IFormulaPart is expected.
        /// </summary>
        public FormulaBuilder Chain(params IFormulaPart[] parts)
        {
            this.Add(new Chain(parts));
            return this;
        }

        public FormulaBuilder Fraction(string nominator, string denominator)
        {
            this.Add(new Fraction(nominator, denominator));
            return this;
        }

        /// <summary>
        /// This overload lets nested parts, such as a Chain, serve as numerator or denominator
        /// instead of plain text.
        /// </summary>
        public FormulaBuilder Fraction(IFormulaPart nominator, IFormulaPart denominator)
        {
            this.Add(new Fraction(nominator, denominator));
            return this;
        }

        public FormulaBuilder Sub(string value)
        {
            this.Add(new Sub(value, true));
            return this;
        }

        public FormulaBuilder Sup(string value)
        {
            this.Add(new Sup(value, true));
            return this;
        }

        /// <summary>
        /// Only the superscript is wrapped, into a Sup built with the same second argument that
        /// Sup(string) passes; the base part is added as given.
        /// </summary>
        public FormulaBuilder SupValue(IFormulaPart @base, string superscript)
        {
            this.Add(new SupValue(@base, new Sup(superscript, true)));
            return this;
        }

        public FormulaBuilder SubValue(IFormulaPart @base, string subscript)
        {
            this.Add(new SubValue(@base, new Sub(subscript, true)));
            return this;
        }

        /// <summary>
        /// Both strings are passed as they are; the other overload takes an already built base
        /// part.
        /// </summary>
        public FormulaBuilder SubValue(string @base, string subscript)
        {
            this.Add(new SubValue(@base, subscript));
            return this;
        }


        public FormulaBuilder Variable(string value)
        {
            this.Add(new Variable(value));
            return this;
        }
    }
}
