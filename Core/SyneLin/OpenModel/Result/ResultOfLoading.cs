using System.Collections.Generic;

namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// The loading a result is for: a load case (by Id) with its coefficients.
  /// </summary>
  public class ResultOfLoading
  {
    public int Id { get; set; }

    public LoadingType LoadingType { get; set; }

    public List<ResultOfLoadingItem> Items { get; set; }
  }
}
