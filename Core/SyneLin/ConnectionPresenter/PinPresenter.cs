using System;
using CI.GraphicModel.Strategy.PointStrategy;
using SyneLin.ConnectionPresenter.Connection;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// Presents a pin of a pin grid: drawn by the pin strategy.
  /// </summary>
  public class PinPresenter : ConnectorPresenter
  {
    public PinPresenter(IConnectionPresenterSetup connectionPresentSetup, PinVM pin)
      : base(connectionPresentSetup, pin)
    {
    }

    public override Enum TypeStrategy => PointStrategyTypes.Pin;
  }
}
