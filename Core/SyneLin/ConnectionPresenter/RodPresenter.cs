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
  /// Presents a rod member: a cylinder along its reference line in the members' colour.
  /// </summary>
  public class RodPresenter : IPresenter, IDrawStrategyData
  {
    private readonly IConnectionPresenterSetup connectionPresentSetup;

    public RodPresenter(IConnectionPresenterSetup connectionPresentSetup, IConnectedBeam rod)
    {
      this.connectionPresentSetup = connectionPresentSetup;
      Rod = rod;
      DataElement = rod as IModelItem;
    }

    public IConnectedBeam Rod { get; }

    public IModelItem DataElement { get; set; }

    public Enum TypeStrategy => PolylineStrategyTypes.Cylindric;

    public IPolyLine3D Line => Rod.ReferenceLine;

    public bool IsSelected => connectionPresentSetup.SelectedItems.Contains(DataElement);

    public System.Windows.Media.Color Color =>
      (IsSelected ? connectionPresentSetup.PaletteSetting.Current : connectionPresentSetup.PaletteSetting.Members).SetAccToSetup(connectionPresentSetup);

    public IDrawEntity PrepareDrawEntity()
    {
      IDrawStrategy strategy = StrategyFactory.GetSegmentStrategy(TypeStrategy);
      if (strategy == null)
      {
        return null;
      }
      IDrawEntity entity = strategy.BuildDrawElement(this);
      entity.EntitySelected = IsSelected;
      return entity;
    }

    public IList<IDrawEntity> PrepareAssociatedDrawEntities()
    {
      return null;
    }
  }
}
