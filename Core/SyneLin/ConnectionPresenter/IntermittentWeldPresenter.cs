using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// Presents an intermittent weld: drawn in pieces along its centre line.
  /// </summary>
  public class IntermittentWeldPresenter : WeldPresenter
  {
    public IntermittentWeldPresenter(IConnectionPresenterSetup connectionPresentSetup, IWeld weld, bool selectable)
      : base(connectionPresentSetup, weld, selectable)
    {
    }

    public override bool Intermittent => true;
  }
}
