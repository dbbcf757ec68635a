using System;
using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.PresentationStrategy;
using GALVENO.Presenter;
using SyneLin.ConnectionPresenter.Presenters;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// Presents a weld: a cylinder along its centre line in the welds' colour.
  /// </summary>
  public class WeldPresenter : IPresenter, IDrawStrategyData
  {
    private readonly IConnectionPresenterSetup connectionPresentSetup;
    private readonly bool selectable;

    public WeldPresenter(IConnectionPresenterSetup connectionPresentSetup, IWeld weld, bool selectable)
    {
      this.connectionPresentSetup = connectionPresentSetup;
      this.selectable = selectable;
      Weld = weld;
      DataElement = weld as IModelItem;
    }

    public IWeld Weld { get; }

    public IModelItem DataElement { get; set; }

    public Enum TypeStrategy => PolylineStrategyTypes.Cylindric;

    public IPolyLine3D Line => Weld.Geometry?.CenterLine;

    /// <summary>Whether the weld is drawn in pieces, with gaps between them.</summary>
    public virtual bool Intermittent => false;

    public bool IsSelected => connectionPresentSetup.SelectedItems.Contains(DataElement);

    public System.Windows.Media.Color Color =>
      (IsSelected ? connectionPresentSetup.PaletteSetting.Current : connectionPresentSetup.PaletteSetting.Welds).SetAccToSetup(connectionPresentSetup);

    public IDrawEntity PrepareDrawEntity()
    {
      IDrawStrategy strategy = StrategyFactory.GetSegmentStrategy(TypeStrategy);
      if (strategy == null)
      {
        return null;
      }
      IDrawEntity entity = strategy.BuildDrawElement(this);
      entity.EntitySelectable = selectable;
      entity.EntitySelected = IsSelected;
      return entity;
    }

    public IList<IDrawEntity> PrepareAssociatedDrawEntities()
    {
      return null;
    }
  }
}
