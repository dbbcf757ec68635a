using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate's member and the welds made to it.
  /// </summary>
  public static class PlateExtension
  {
    /// <summary>The member the plate belongs to; none for a plate of the connection.</summary>
    public static IConnectedBeam GetParentBeam(IPlate plate) => plate?.Beam;

    /// <summary>A new weld of the parameters joining the plate (welded to) and the part (welded), added to the connection.</summary>
    public static IWeld GetPlateWeld(IConnectionModel model, IScriptExecutionContext context, IPlate plate, IPlate part, IWeldDataParam weld)
    {
      return model.Builder.CreateWeld(context, plate, part, weld);
    }
  }
}
