/*
 * Adds two fixed lists of region kinds to the monopitch wind calculation built on WindCalcBase.
 * One list holds twenty-two Free regions and the other twenty-two Blocked regions, each in
 * ascending numeric order.
 */
using System.Collections.Generic;
using Pelvilor.Resources;
using Resources = Pelvilor.Resources.Properties.Resources;
using Pelvilor.DataModel.Wind;
using Pelvilor.DataModel;
using CI.Common;

namespace Pelvilor.CalcController.Wind.BR
{
    /// <summary>
    /// Monopitch roof case of the shared wind calculation: this piece holds the two fixed region lists;
    /// the overrides stand in WindCalcMonopitch.Model, .RotateModel, .ZonePressures and .PressureDistribution.
    /// </summary>
    public partial class WindCalcMonopitch : WindCalcBase
    {
        /// <summary>
        /// Lists Free1 through Free22, twenty-two entries with no gaps or repeats. The readonly
        /// modifier fixes only the reference, so the list can still be changed through methods such
        /// as Add. Every instance builds its own list.
        /// </summary>
        private readonly List<TypeRegion> MonopitchRegionsFirst = new List<TypeRegion>() 
            { 
                    TypeRegion.Free1, TypeRegion.Free2, TypeRegion.Free3, TypeRegion.Free4, TypeRegion.Free5,
                    TypeRegion.Free6, TypeRegion.Free7, TypeRegion.Free8, TypeRegion.Free9, TypeRegion.Free10, TypeRegion.Free11,
                    TypeRegion.Free12, TypeRegion.Free13, TypeRegion.Free14, TypeRegion.Free15, TypeRegion.Free16,
                    TypeRegion.Free17, TypeRegion.Free18, TypeRegion.Free19, TypeRegion.Free20, TypeRegion.Free21,
                    TypeRegion.Free22
            };
        /// <summary>
        /// Matches the first list entry for entry with the Blocked kinds, so the same index picks
        /// the same number in both lists. For example, index 0 gives Free1 and Blocked1, and index
        /// 21 gives Free22 and Blocked22.
        /// </summary>
        private readonly List<TypeRegion> MonopitchRegionsSecond = new List<TypeRegion>()
            {
                    TypeRegion.Blocked1, TypeRegion.Blocked2, TypeRegion.Blocked3, TypeRegion.Blocked4, TypeRegion.Blocked5,
                    TypeRegion.Blocked6, TypeRegion.Blocked7, TypeRegion.Blocked8, TypeRegion.Blocked9, TypeRegion.Blocked10, TypeRegion.Blocked11,
                    TypeRegion.Blocked12, TypeRegion.Blocked13, TypeRegion.Blocked14, TypeRegion.Blocked15, TypeRegion.Blocked16,
                    TypeRegion.Blocked17, TypeRegion.Blocked18, TypeRegion.Blocked19, TypeRegion.Blocked20, TypeRegion.Blocked21,
                    TypeRegion.Blocked22
            };
    }
}
