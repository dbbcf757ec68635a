using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A list of plates; a plate added with its member is given that member as its owner.
  /// </summary>
  public class Plates : List<IPlate>
  {
    public Plates()
    {
    }

    public Plates(IEnumerable<IPlate> plates)
      : base(plates)
    {
    }

    /// <summary>Adds the plate as a plate of the member (of the connection when none) and gives it back.</summary>
    public IPlate Add(IConnectedBeam member, IPlate plate)
    {
      if (member != null)
      {
        plate.Owner = member;
      }
      Add(plate);
      return plate;
    }
  }
}
