namespace CI.StructModel.Loading
{
  /// <summary>
  /// A load group with the kind and relation that the Eurocode combination rules use.
  /// </summary>
  public interface ILoadGroupEC : ILoadGroup
  {
    LoadGroupType GroupType { get; set; }

    Relation Relation { get; set; }
  }
}
