using System;
using System.ComponentModel;
using System.Threading;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Check service of the eaves module. The eaves beam needs no FEM run: its checks are the
    /// EavesController's own, so the service runs them on the model it is given.
    /// </summary>
    public class EavesCheckService : ICheckService
    {
        public ICheckResults DoCheck(object model, IFemResultsService results, string projectWorkingDir, CancellationToken ct, IProgress<ProgressChangedEventArgs> progress)
        {
            using (var controller = new EavesController(ct, progress, projectWorkingDir))
            {
                return controller.Calculate(model);
            }
        }
    }
}
