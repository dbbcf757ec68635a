using System;

namespace CI.DataModel
{
  /// <summary>
  /// Base of the model's own items: the Id is given when the item is added to its container.
  /// </summary>
  public abstract class ModelItem : IModelItem
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public Guid ContainerID { get; set; }

    public void SetName(string name)
    {
      Name = name;
    }

    public override string ToString()
    {
      return string.Format("{0} {1}: {2}", GetType().Name, Id, Name);
    }
  }
}
