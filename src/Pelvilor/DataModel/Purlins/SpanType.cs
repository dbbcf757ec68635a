/*
 * Position of a span in a run: First 0, Inner 1, Last 2.
 */
namespace Pelvilor.DataModel.Purlins
{
    public enum SpanType
    {
        First = 0,
        Inner = 1,
        Last = 2
    }
}
