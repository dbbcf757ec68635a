using System;
using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using CI.PresentationStrategy;
using GALVENO.Presenter;
using SyneLin.ConnectionPresenter.Presenters;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// Presents a bolt, anchor or pin: its head, washers, shank and nut as the fastener strategy
  /// draws them, in its grid's system from its insertion point.
  /// </summary>
  public abstract class ConnectorPresenter : IPresenter, IFastenerDrawStrategyData
  {
    protected ConnectorPresenter(IConnectionPresenterSetup connectionPresentSetup, ConnectorBaseVM connectorVM)
    {
      ConnectionPresentSetup = connectionPresentSetup;
      ConnectorVM = connectorVM;
      DataElement = connectorVM;
    }

    protected IConnectionPresenterSetup ConnectionPresentSetup { get; }

    public ConnectorBaseVM ConnectorVM { get; }

    public IModelItem DataElement { get; set; }

    public virtual Enum TypeStrategy => ConnectorVM is AnchorVM ? PointStrategyTypes.Anchor : PointStrategyTypes.Bolt;

    public IPoint3D InsertionPoint => ConnectorVM.GetInsertionPoint();

    public virtual IMatrix44 FastenerLCS => ConnectorVM.Grid.LCS;

    public double ShankRadius => 0.5 * ConnectorVM.Connector.Properties.Diameter;

    public virtual double InnerLengthOfShank => ConnectorVM.InnerLengthOfShank;

    public double NutThickness => ConnectorVM.Connector.Properties.NutThickness;

    public virtual bool DrawHead => true;

    public virtual bool DrawHeadWasher => ConnectorVM.Connector.Properties.WasherDiameter > 0;

    public virtual WasherShape HeadWasherShape => WasherShape.Round;

    public virtual double HeadWasherThickness => ConnectorVM.Connector.Properties.WasherThickness;

    /// <summary>Half the washer's diameter.</summary>
    public virtual double HeadWasherDimension => 0.5 * ConnectorVM.Connector.Properties.WasherDiameter;

    public virtual double EndWasherDimension => 0.5 * ConnectorVM.Connector.Properties.WasherDiameter;

    public bool IsSelected => ConnectionPresentSetup.SelectedItems.Contains(DataElement);

    public System.Windows.Media.Color Color =>
      (IsSelected ? ConnectionPresentSetup.PaletteSetting.Current : ConnectionPresentSetup.PaletteSetting.Bolts).SetAccToSetup(ConnectionPresentSetup);

    public IDrawEntity PrepareDrawEntity()
    {
      IDrawStrategy strategy = StrategyFactory.GetPointStrategy(TypeStrategy);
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
