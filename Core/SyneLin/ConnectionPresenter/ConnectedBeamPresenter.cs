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
  /// Presents a connected beam's reference line (broken in the joint for a beam going through it)
  /// with its name as label.
  /// </summary>
  public class ConnectedBeamPresenter : IPresenter, IDrawStrategyData
  {
    private readonly IConnectionPresenterSetup connectionPresentSetup;

    public ConnectedBeamPresenter(IConnectionPresenterSetup connectionPresentSetup, IConnectedBeam beam)
    {
      this.connectionPresentSetup = connectionPresentSetup;
      Beam = beam;
      DataElement = beam as IModelItem;
    }

    public IConnectedBeam Beam { get; }

    public IModelItem DataElement { get; set; }

    public Enum TypeStrategy => PolylineStrategyTypes.SteelMemberData;

    public IList<IPolyLine3D> Lines => PresenterOperations.BeamModelReferenceLine(Beam);

    public IPoint3D LabelPosition => PresenterOperations.BeamModelReferenceLineStart(Beam);

    public string Label => connectionPresentSetup.DrawMemberLabel ? Beam.Name : string.Empty;

    public bool DrawLCS => connectionPresentSetup.DrawLCS;

    public System.Windows.Media.Color Color => connectionPresentSetup.PaletteSetting.Members.SetAccToSetup(connectionPresentSetup);

    public IDrawEntity PrepareDrawEntity()
    {
      IDrawStrategy strategy = StrategyFactory.GetSegmentStrategy(TypeStrategy);
      return strategy?.BuildDrawElement(this);
    }

    public IList<IDrawEntity> PrepareAssociatedDrawEntities()
    {
      return null;
    }
  }
}
