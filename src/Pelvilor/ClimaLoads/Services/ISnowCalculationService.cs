/*
 * Declares snow load calculations that each return SnowLoadResults: a uniform load from four
 * numeric factors, and parallel and perpendicular situations from a combination type, a SnowLoad
 * model and a property name.
 */
using Pelvilor.ClimaLoads.ViewModels.Snow;
using Pelvilor.DataModel.Snow;
using static Pelvilor.ClimaLoads.ViewModels.Snow.SnowViewModel;

namespace Pelvilor.ClimaLoads.Services
{
    public interface ISnowCalculationService
    {
        SnowLoadResults CalculateUniformLoad(double sk, double Ce, double Ct, double µi);
        SnowLoadResults CalculateParallelSituation(SnowCombinationType snowCombinationType, SnowLoad dataModel, string propertyName);
        SnowLoadResults CalculatePerpendicularSituation(SnowCombinationType snowCombinationType, SnowLoad dataModel, double loadWidth, string propertyName);
    }
}
