/*
 * A formula part that holds fixed text, which can be reassigned, and renders it exactly through
 * ToString.
 */
namespace Pelvilor.Common.Html
{
    public class Constant : IFormulaPart
    {
        public Constant(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public override string ToString()
        {
            return Value;
        }
    }
}
