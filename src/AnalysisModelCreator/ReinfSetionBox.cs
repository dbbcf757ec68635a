/*
 * Settable holder for a reinforced section plus a start position, an end position and a Relative
 * flag. The flag starts false and both positions start at zero. The setters store values as given,
 * with no range or order check between StartPosition and EndPosition.
 */
using AnalysisModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using CI.ServiceTypes.Concrete;
using System.Numerics;
using System.Windows;

namespace AnalysisModelCreator
{
    public class ReinfSetionBox
    {
        private bool relative = false;
        private double startPosition = 0;
        private double endPosition = 0;

        public virtual IReinforcedSection ReinforcedSection { get; set; }

        public bool Relative
        {
            get => relative;
            set => relative = value;
        }

        public double StartPosition
        {
            get => startPosition;
            set => startPosition = value;
        }

        public double EndPosition
        {
            get => endPosition;
            set => endPosition = value;
        }
    }
}
