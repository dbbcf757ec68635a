using CI.StructModel;

namespace PrideZa.Core
{
  /// <summary>
  /// Confirms a structural model once it is built.
  /// </summary>
  public static class SectionModelConvertor
  {
    /// <summary>
    /// Keeps the items created in the model's write transactions.
    /// </summary>
    public static void ConfirmModel(IStructuralModel model)
    {
      model.Commit();
    }
  }
}
