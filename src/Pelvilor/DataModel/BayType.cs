/*
 * Lists bay kinds as a plain enum numbered from 0 in declaration order, so End is the default
 * value.
 */
namespace Pelvilor.DataModel
{
    public enum BayType
    {
        End,
        Inner,
        Master,
        OneBay,
        MultiSpan,
        Sl1,
        Sl2,
        Cantilever,
        GableWall,
        Heb,
        Butt,
        Scada,
        ColumnStandard,
        Whole

    }
}
