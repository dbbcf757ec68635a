using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The clashes of a connection: a clash added goes into the model's clashes under the next id.
  /// </summary>
  public class ClashCollection : ICollection<IPlateWeldClash>
  {
    private readonly IDictionary<int, IPlateWeldClash> clashes;

    public ClashCollection(IDictionary<int, IPlateWeldClash> clashes)
    {
      this.clashes = clashes;
    }

    public int Count => clashes.Count;

    public bool IsReadOnly => false;

    public void Add(IPlateWeldClash item) => clashes.Add(clashes.Count == 0 ? 1 : clashes.Keys.Max() + 1, item);

    public void Clear() => clashes.Clear();

    public bool Contains(IPlateWeldClash item) => clashes.Values.Contains(item);

    public void CopyTo(IPlateWeldClash[] array, int arrayIndex) => clashes.Values.CopyTo(array, arrayIndex);

    public bool Remove(IPlateWeldClash item)
    {
      var entry = clashes.FirstOrDefault(c => c.Value == item);
      return entry.Value != null && clashes.Remove(entry.Key);
    }

    public IEnumerator<IPlateWeldClash> GetEnumerator() => clashes.Values.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
