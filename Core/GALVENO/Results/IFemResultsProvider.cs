using CI.DataModel;
using CI.StructModel;
using CI.StructModel.Loading;

namespace GALVENO.Results
{
  /// <summary>
  /// Reads the results of an analysis for items of the structural model: members by result section,
  /// supports and their points by reaction. Values of a combination are the load cases' values
  /// times their coefficients.
  /// </summary>
  public interface IFemResultsProvider
  {
    bool ReadResultsFromSolver(IResultsSettings settings, IAnalysisModelDescriptor descriptor);

    void ClearTemporaryResultsInProvider();

    int GetNumSection(IModelItem item);

    void GetDx(TypeResults type, IModelItem item, FEMIdent ident, ref IIdentSection section);

    void GetResultsVal(TypeResults type, IModelItem item, FEMIdent ident, double dx, ref CombiDescription combi, out float[] values);
  }
}
