using Pelvilor.DataModel.Purlins;
using System.Collections.Generic;

namespace Pelvilor.CalcController.Checks
{
    /// <summary>
    /// <see cref="NegativeDeflectionInfo"/>
    /// </summary>
    public sealed class NegativeDeflectionInfo
    {
        /// <summary>
        /// Both limits are fixed at construction. With the parameterless constructor both are 0, so
        /// the ratio tests below never pass and only a missing or empty position list gives true.
        /// </summary>
        private readonly double momentRatio;
        private readonly double zeroMomentLimitPosition;

        /// <summary>
        /// Initializes a new instance of the <see cref="NegativeDeflectionInfo"/> class.
        /// </summary>
        public NegativeDeflectionInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NegativeDeflectionInfo"/> class.
        /// </summary>
        /// <param name="momentRatio">The moment ratio.</param>
        /// <param name="zeroMomentLimitPosition">The zero moment limit position.</param>
        public NegativeDeflectionInfo(double momentRatio, double zeroMomentLimitPosition)
        {
            this.momentRatio = momentRatio;
            this.zeroMomentLimitPosition = zeroMomentLimitPosition;
        }

        public double BayLength { get; set; }
        public double Med { get; set; }
        public double MedSupp { get; set; }
        public double? MedSupp2 { get; set; }
        public bool IsNegativeDeflection
        {
            get
            {
                // No zero-moment point in the bay counts as negative deflection.
                if( ZeroMomentPositions == null || ZeroMomentPositions.Count == 0 )
                {
                    return true;
                }

                // First zero point lies past the limit fraction of the bay and the field moment is
                // small against the support moment. Example: BayLength 6, limit 0.2 gives 1.2; Med
                // 10, MedSupp 40 gives 0.25, true if momentRatio is 0.3.
                if( ZeroMomentPositions[0] > zeroMomentLimitPosition * BayLength && System.Math.Abs(Med) / System.Math.Abs(MedSupp) < momentRatio )
                {
                    return true;
                }

                // The second support is checked only when MedSupp2 is set and a second zero point
                // lies before the mirrored limit, e.g. before 6 - 1.2 = 4.8.
                if( MedSupp2.HasValue && ZeroMomentPositions.Count > 1 && ZeroMomentPositions[1] < BayLength - zeroMomentLimitPosition * BayLength )
                {
                    if( System.Math.Abs(Med) / System.Math.Abs(MedSupp2.Value) < momentRatio )
                    {
                        return true;
                    }
                }

                return false;
            }
        }
        public IList<double> ZeroMomentPositions { get; set; }
    }

    /// <summary>
    /// FEM calculation results for one bay contains <see cref="SectionForces"/> and results deformations and forces for SLS.
    /// </summary>
    public class FemResultsForcesAndDeformations
    {
        /// <summary>
        /// Gets or sets the list section forces.
        /// </summary>
        /// <value>
        /// The list section forces.
        /// </value>
        public IList<SectionForces> ListSectionForces { get; set; }

        /// <summary>
        /// Gets or sets the deflection.
        /// </summary>
        /// <value>
        /// The deflection.
        /// </value>
        public double Deflection { get; set; }

        /// <summary>
        /// Gets or sets the Qk.
        /// </summary>
        /// <value>
        /// The Qk.
        /// </value>
        public double Qk { get; set; }

        /// <summary>
        /// Gets or sets the Qdd.
        /// </summary>
        /// <value>
        /// The Qdd.
        /// </value>
        public double Qdd { get; set; }

        /// <summary>
        /// Gets or sets the Qud.
        /// </summary>
        /// <value>
        /// The Qud.
        /// </value>
        public double Qud { get; set; }

        /// <summary>
        /// Gets or sets the type of the load situation.
        /// </summary>
        /// <value>
        /// The type of the load situation.
        /// </value>
        public LoadSituationType? LoadSituationTypeUls { get; set; }

        /// <summary>
        /// Gets or sets the type of the load situation.
        /// </summary>
        /// <value>
        /// The type of the load situation.
        /// </value>
        public LoadSituationType? LoadSituationTypeChar { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is end bay.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is end bay; otherwise, <c>false</c>.
        /// </value>
        public bool IsEndBay { get; set; }

        public IDangerousCombinationUlsSls Combi { get; set; }
        public int BayIndex { get; set; }
        public NegativeDeflectionInfo NegativeDeflection { get; set; }
    }
}
