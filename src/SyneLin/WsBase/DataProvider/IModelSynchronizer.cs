/*
 * Moves data between a model provider and a project in both directions; the check also returns a
 * message and an askContinue flag.
 */
using GALVENO.Services.Common;

namespace SyneLin.WsBase.DataProvider
{
  public interface IModelSynchronizer<D, S> where D : class
  {
    bool UpdateIdeaProject(IModelProvider<D, S> wsModel, SyneLin.IIdeaProject ideaProject, out string message);

    bool UpdateWsModelData(IServiceInputParam serviceInputParam, IModelProvider<D, S> wsModel);

    bool CheckIdeaProject(IModelProvider<D, S> wsModel, SyneLin.IIdeaProject ideaProject, out string message, out bool askContinue);
  }
}
