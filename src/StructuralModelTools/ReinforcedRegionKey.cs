/*
 * Holds a relative position, a master and a slave cross-section and a reinforcement group as one
 * key, equal to another only when all four match.
 */
using CI;
using CI.StructModel.Libraries.CrossSection;
using StructuralModelTools.Reinforcement3DOperations;
using System;

namespace StructuralModelTools
{
    public class ReinforcedRegionKey : IEquatable<ReinforcedRegionKey>
    {
        private double myRelativePosition;
        private ICrossSection myMasterCss;
        private ICrossSection mySlaveCss;
        private ReinforcedSectionRegionGroup myReinforcement;

        public ReinforcedRegionKey(double relativePosition, ICrossSection masterCss, ICrossSection slaveCss, ReinforcedSectionRegionGroup reinforcement)
        {
            myRelativePosition = relativePosition;
            myMasterCss = masterCss;
            mySlaveCss = slaveCss;
            myReinforcement = reinforcement;
        }

        public bool Equals(ReinforcedRegionKey other)
        {
            // Positions use IsEqual with tolerance 1e-06 instead of exact equality; the other
            // fields are checked only after this passes.
            if (myRelativePosition.IsEqual(other.myRelativePosition, 1e-06))
            {
                // Master is matched with master and slave with slave, so swapping the two gives an
                // unequal key.
                if (myMasterCss == other.myMasterCss && mySlaveCss == other.mySlaveCss)
                {
                    return !(myReinforcement != other.myReinforcement);
                }
            }
            return false;
        }
    }
}
