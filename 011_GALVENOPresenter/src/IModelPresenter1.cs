using System;
using System.Collections.Generic;
using System.Windows.Media;
using GALVENO.DataModel;
using GALVENO.Geometry3D;
using GALVENO.GraphicModel;
using GALVENO.BasicTypes.Order;


namespace GALVENO.Presenter
{
    /// <summary>
    /// Selection and colouring operations on drawn model entities, with an event raised when
    /// drawing finishes.
    /// </summary>
    public interface IModelPresenter1
    {

        event EventHandler FinishedDrawing;
        List<IDrawEntity> SelectedDrawingEntityList { get; }

        void SetToSelection(List<IDrawEntity> drawEntityList);

        void SetToSelection3DColorMode(IModelItem element, Color activeMemberColor);

        void SetToSelectionEntityColorMode(IModelItem element);

        void UnSelectAll();

        void InvertSelection(List<IDrawEntity> drawEntityList);

        void RemoveEdgeBase(List<IDrawEntity> drawEntityList);

        void SetSelectedEntityZoomFit(IModelItem element);
    }
}
