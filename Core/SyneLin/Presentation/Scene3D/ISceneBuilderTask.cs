using System.Collections.Generic;
using CI.DataModel;

namespace SyneLin.Presentation.Scene3D
{
    /// <summary>
    /// One task of a 3D scene's building: it adds to the target model the items it makes from its
    /// source, after removing those of its previous run (kept in the cache).
    /// </summary>
    public interface ISceneBuilderTask<TSource, TSetup>
    {
        void ExecuteTask(TSource source, TSetup setup, IDataModel target, List<IModelItem> cache);
    }
}
