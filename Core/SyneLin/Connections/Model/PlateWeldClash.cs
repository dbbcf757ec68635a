using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A clash between two parts of a connection (see <see cref="IPlateWeldClash"/>).
  /// </summary>
  public class PlateWeldClash : IPlateWeldClash
  {
    private List<IConnectionPart> parts = new List<IConnectionPart>();

    public ClashType Type { get; set; }

    public IEnumerable<IConnectionPart> ContactPlanElements => parts;

    public IList<Clash> Clashes { get; } = new List<Clash>();

    /// <summary>The two plates that clash.</summary>
    public List<IPlate> PlatesInContact
    {
      get => parts.OfType<IPlate>().ToList();
      set => parts = value.Cast<IConnectionPart>().ToList();
    }

    /// <summary>The weld and the plate that clash.</summary>
    public List<IConnectionPart> ClashedPartsList
    {
      get => parts;
      set => parts = value;
    }

    /// <summary>The one place of a weld's clash.</summary>
    public Clash Subclash
    {
      get => Clashes.FirstOrDefault();
      set
      {
        Clashes.Clear();
        Clashes.Add(value);
      }
    }

    public void AddClash(Clash clash) => Clashes.Add(clash);

    public IEnumerable<IConnectionPart> ConnectionParts() => parts;
  }
}
