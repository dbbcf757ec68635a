/*
 * Declares the snow load calculation contract. A uniform load is computed from four coefficients.
 * Parallel and perpendicular situations are computed for a combination type and a SnowLoad model,
 * and the perpendicular one also takes a load width. Distances can be recalculated in the mode
 * chosen by TypeDistancesRecalculation.
 */
using Prism.Events;
using Pelvilor.ClimaLoads.EventsPayloads;
using Pelvilor.Common;
using Pelvilor.Common.Geometry;
using Pelvilor.Common.Settings;
using Pelvilor.DataModel.Common;
using Pelvilor.DataModel.Snow;
using Pelvilor.Resources;
using System.Windows;
using Pelvilor.ClimaLoads.ViewModels.Snow;
using static Pelvilor.ClimaLoads.ViewModels.Snow.SnowViewModel;

namespace Pelvilor.ClimaLoads.Services
{
    /// <summary>
    /// Members start at 1, so a default value of 0 matches neither mode.
    /// </summary>
    public enum TypeDistancesRecalculation
    {
        UnderDrift = 1,
        OutOfDrift = 2
    }

    public interface ISnowCalculationService
    {

        SnowLoadResults CalculateUniformLoad(double sk, double Ce, double Ct, double µi);

        SnowLoadResults CalculateParallelSituation(SnowCombinationType snowCombinationType, SnowLoad dataModel,
            string propertyName);
        SnowLoadResults CalculatePerpendicularSituation(SnowCombinationType snowCombinationType, SnowLoad dataModel,
            double loadWidth, string propertyName);

        void RecalculateDistances(SnowLoad dataModel, double Loadwidth, double length1, double length2, double permQ,
            TypeDistancesRecalculation typeCalc, double Combicoeff);
    }
}
