using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using CI.Mathematics;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// What the library commands take from the connection when they set up a new operation or clean up its
    /// values: the members the operation may use, continuous or ended, and the size of its welds.
    /// </summary>
    public static class InitializeOperationTools
    {
        /// <summary>The continuous members the operation may use (LibCmdTools.CheckBeamOperationId).</summary>
        public static IEnumerable<IConnectedBeam> GetContinuousBeams(this IConnectionModel model, int operationId)
            => model.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(operationId, b.OperationId) && b.IsContinuous());

        /// <summary>The members the operation may use that end in the joint.</summary>
        public static IEnumerable<IConnectedBeam> GetEndedBeams(this IConnectionModel model, int operationId)
            => model.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(operationId, b.OperationId) && !b.IsContinuous());

        public static IConnectedBeam FirstContinuousBeam(this IConnectionModel model, int operationId)
            => model.GetContinuousBeams(operationId).FirstOrDefault();

        /// <summary>The first ended member the operation may use; with excludeBearing, the first that does not bear the others.</summary>
        public static IConnectedBeam FirstEndedBeam(this IConnectionModel model, int operationId, bool excludeBearing = false)
            => model.GetEndedBeams(operationId).FirstOrDefault(b => !excludeBearing || !b.IsBearing);

        /// <summary>The rounding a new operation's sizes take: the step of a weld's size, and the preferred rounding.</summary>
        public static (double WeldStep, PreferredRounding Rounding) GetRoundings(IPDSettings pDSettings)
            => (pDSettings.PrecisionRoundingWeld, pDSettings.PreferredRounding);

        /// <summary>
        /// The size the operation's welds keep on a clean-up: the largest of them rounded to the weld's step, or,
        /// when none has a size, the default (1/4 in with imperial rounding, else 4 mm). The flag tells whether
        /// the size came from the welds.
        /// </summary>
        public static (double Size, bool FromWelds) CalculateCleanUpWeldSize(IConnectionEditorContext context, IPDSettings pDSettings, IEnumerable<IWeld> welds)
        {
            double largest = welds?.Select(w => w.Size).DefaultIfEmpty(0.0).Max() ?? 0.0;
            if (largest <= 0.0)
            {
                return (pDSettings.PreferredRounding == PreferredRounding.Imperial ? 0.00635 : 0.004, false);
            }

            return (Rounding.Mround2(largest, pDSettings.PrecisionRoundingWeld), true);
        }
    }
}
