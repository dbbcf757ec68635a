namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A grid of anchors into a concrete block: a bolt grid with the anchors' kind and washer size.
  /// </summary>
  public class AnchorGrid : BoltGrid
  {
    public Parameters.AnchorType AnchorType { get; set; }

    public double WasherSize { get; set; }

    public ConcreteBlock ConcreteBlock { get; set; }
  }
}
