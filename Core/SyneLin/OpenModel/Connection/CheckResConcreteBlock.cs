namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A concrete block's check in the open model: its unity check (in percent), the load case that gives it and
  /// whether it passed.
  /// </summary>
  public class CheckResConcreteBlock
  {
    public string Name { get; set; }

    public double UnityCheck { get; set; }

    public bool CheckStatus { get; set; }

    public int LoadCaseId { get; set; }
  }
}
