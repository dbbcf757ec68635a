namespace SyneLin.OpenModel.Loading
{
  /// <summary>
  /// A load group of the open model with its partial and combination factors (EN 1990).
  /// </summary>
  public class LoadGroupEC : OpenElementId
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public Relation Relation { get; set; }

    public LoadGroupType GroupType { get; set; }

    public double GammaQ { get; set; }

    public double Dzeta { get; set; }

    public double GammaGInf { get; set; }

    public double GammaGSup { get; set; }
  }
}
