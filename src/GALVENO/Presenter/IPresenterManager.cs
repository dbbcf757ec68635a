/*
 * Declares presenter and layer lookup by model item, access to the scene, and registration of
 * lazily created presenters keyed by type.
 */
using System;
using CI.GraphicModel;
using CI.DataModel;

namespace GALVENO.Presenter
{
    public interface IPresenterManager
    {
        IPresenter GetPresenter(IModelItem dataElement);
        IScene3D GetScene();

        ILayer GetLayer(IModelItem dataElement);

        void AddPresenter(Type type, Lazy<IPresenter> presenter);
    }
}
