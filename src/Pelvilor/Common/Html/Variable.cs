namespace Pelvilor.Common.Html
{
    /// <summary>
    /// Used for italicized declarations of symbols in formulas
    /// </summary>
    public class Variable : Constant
    {
        public Variable(string value) : base(value)
        {
        }

        public override string ToString()
        {
            // The whole value is wrapped in the italic span, so the value should already be valid
            // HTML.
            return $"<span class=italic>{Value}</span>";
        }
    }
}
