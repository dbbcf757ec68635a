using System;
using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.PresentationStrategy;
using CI.StructModel.Libraries.Material;
using GALVENO.Presenter;
using SyneLin.ConnectionPresenter.Presenters;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// Presents a plate: its region drawn as a solid of its thickness (or framed, where the setup
  /// draws no solids), in the plates' colour, or the concrete's for a concrete one.
  /// </summary>
  public class PlatePresenter : IPresenter, ISolidDrawStrategyData, ICompleteDrawStrategyData
  {
    private readonly IConnectionPresenterSetup connectionPresentSetup;
    private readonly bool selectable;

    public PlatePresenter(IConnectionPresenterSetup connectionPresentSetup, IPlate plate, bool selectable = true)
    {
      this.connectionPresentSetup = connectionPresentSetup;
      this.selectable = selectable;
      DataElement = plate as IModelItem;
    }

    public IModelItem DataElement { get; set; }

    public IPlate Plate => DataElement as IPlate;

    public Enum TypeStrategy => connectionPresentSetup.DrawSolids ? RegionStrategyTypes.Solid : RegionStrategyTypes.Framed;

    public IRegion3D Region => Plate.Region;

    public double Thickness => Plate.Thickness;

    public Alignment Alignment => Alignment.LCS;

    public Vector3D Normal => Plate.LCS.AxisZ;

    public bool DrawCustomLabels => connectionPresentSetup.DrawCustomLabels;

    /// <summary>The texts drawn on the plate besides its name (none for a plain plate).</summary>
    public virtual IList<ElementLabel> CustomLabels => null;

    public string Label => connectionPresentSetup.DrawMemberLabel ? Plate.Name : string.Empty;

    public bool IsSelected => connectionPresentSetup.SelectedItems.Contains(DataElement);

    public System.Windows.Media.Color Color
    {
      get
      {
        PaletteSetting palette = connectionPresentSetup.PaletteSetting;
        var color = IsSelected ? palette.Current : Plate.Material is IMatConcrete ? palette.Concrete : palette.Plates;
        return color.SetAccToSetup(connectionPresentSetup);
      }
    }

    public IDrawEntity PrepareDrawEntity()
    {
      IDrawStrategy strategy = StrategyFactory.GetRegionStrategy(TypeStrategy);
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
