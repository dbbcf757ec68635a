/*
 * Renders a base part directly followed by its script part, with no separator; when the base is
 * null, only the script is rendered.
 */
namespace Pelvilor.Common.Html
{
    public abstract class SubSupValue : IFormulaPart
    {
        protected SubSupValue(IFormulaPart @base, IFormulaPart script)
        {
            Base = @base;
            Script = script;
        }

        public IFormulaPart Base { get; }

        protected IFormulaPart Script { get; }

        public override string ToString()
        {
            return Base is null ? Script.ToString() : $"{Base}{Script}";
        }
    }
}
