namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;

/// <summary>
/// Base of cost estimation items; Cost and TotalWeight are stored values, not computed here.
/// </summary>
public interface ICostEstimationItemBase
{
    /// <summary>
    /// ID of the connection component.
    /// </summary>
    public int UniqueId { get; set; }

    /// <summary>
    /// Unit cost.
    /// </summary>
    public double UnitCost { get; set; }

    /// <summary>
    /// Cost counted based on the quantity and the unit rate.
    /// </summary>
    public double Cost { get; set; }

    /// <summary>
    /// Total weight of the component - counted based on its quantity and unit weight.
    /// </summary>
    public double TotalWeight { get; set; }

    /// <summary>
    /// Name of the component.
    /// </summary>
    public string Name { get; set; }
}
