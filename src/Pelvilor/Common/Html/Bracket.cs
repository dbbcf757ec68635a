/*
 * Formula part that renders the given bracket text unchanged.
 */
namespace Pelvilor.Common.Html
{
    public class Bracket : Constant
    {
        public Bracket(string bracket): base(bracket)
        {
        }
    }
}
