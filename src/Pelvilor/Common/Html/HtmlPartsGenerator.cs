/*
 * Wraps the given text in HTML subscript or superscript tags. The tagged text goes into a
 * Constant, or into a Variable when isConstant is false. ToString returns that part's rendering.
 */
namespace Pelvilor.Common.Html
{
    internal class Sub : IFormulaPart
    {
        public Sub(string superscript, bool isConstant = true)
        {
            // The text is placed between the tags exactly as given.
            string value = $"<sub>{superscript}</sub>";

            // The Variable choice adds its italic span outside the tags.
            Subscript = isConstant ? new Constant(value) : new Variable(value);
        }

        public IFormulaPart Subscript { get; }

        public override string ToString()
        {
            return Subscript.ToString();
        }
    }

    internal class Sup : IFormulaPart
    {
        public Sup(string superscript, bool isConstant = true)
        {
            string value = $"<sup>{superscript}</sup>";

            // This is the same choice as in Sub, only with sup tags.
            Superscript = isConstant ? new Constant(value) : new Variable(value);
        }

        public IFormulaPart Superscript { get; }

        public override string ToString()
        {
            return Superscript.ToString();
        }
    }
}
