/*
 * Declares the contract of a model presenter that keeps a list of selected draw entities, sets,
 * inverts or clears the selection, colours selected elements, zooms to an element and raises
 * FinishedDrawing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;


namespace GALVENO.Presenter
{
    public interface IModelPresenter
    {

        event EventHandler FinishedDrawing;
        List<IDrawEntity> SelectedDrawingEntityList { get; }

        void SetToSelection(List<IDrawEntity> drawEntityList);

        void SetToSelection3DColorMode(IModelItem element, Color activeMemberColor);

        void SetToSelectionEntityColorMode(IModelItem element);

        void UnSelectAll();

        void InvertSelection(List<IDrawEntity> drawEntityList);

        void SetSelectedEntityZoomFit(IModelItem element);
    }
}
