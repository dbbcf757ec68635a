namespace GALVENO.Results
{
  /// <summary>
  /// The results of one item: values by section and load case.
  /// </summary>
  public interface IItemResults
  {
    int NumSection();

    int NumCase();

    int NumVal();

    IIdentSection GetDx(FEMIdent section);

    FEMIdent GetFEMIdent(int sectInx);

    void GetResultsVal(FEMIdent section, double rezX, int Lc, out float[] pVal);

    void GetResultsValAllLc(FEMIdent section, double rezX, out float[] pVal);

    unsafe float* GetResultsValAllLcUnSafe(float* buffer, FEMIdent section);

    void SetResultsVal(FEMIdent section, int Lc, float[] pVal);
  }
}
