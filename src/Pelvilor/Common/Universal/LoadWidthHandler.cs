/*
 * Data-only containers that attach Action<double> callbacks to what they update. Nested lists
 * group each member's left and right width callbacks under an Id, and PositionHandler pairs a
 * callback with a Positions value. UM_ColumnScene2D wires DoubleHandler and PositionHandler
 * callbacks to editable dimensions.
 */
using System;
using System.Collections.Generic;

namespace Pelvilor.Common.Universal
{
    public class LoadWidthHandler
    {
        public List<LoadWidthsMemberHandler> Members { get; set; }
    }

    public class LoadWidthsMemberHandler
    {
        public List<LoadWidthMemberHandler> LeftWidth { get; set; }
        public List<LoadWidthMemberHandler> RightWidth { get; set; }
        public int Id { get; set; }
    }

    public class LoadWidthMemberHandler
    {
        public Action<double> Handler { get; set; }
    }

    public class DoubleHandler
    {
        public Action<double> Handler { get; set; }
    }

    public class PositionHandler
    {
        public DataModel.Universal.Positions Pos;
        public Action<double> Handler { get; set; }
    }
}
