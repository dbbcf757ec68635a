/*
 * Declares the contract that maps one model item to its main draw entity plus a list of associated
 * draw entities.
 */
using CI.DataModel;
using CI.GraphicModel;
using System.Collections.Generic;

namespace GALVENO.Presenter
{
    public interface IPresenter
    {
        IModelItem DataElement
        {
            get;
            set;
        }
        IDrawEntity PrepareDrawEntity();
        IList<IDrawEntity> PrepareAssociatedDrawEntities();
    }
}
