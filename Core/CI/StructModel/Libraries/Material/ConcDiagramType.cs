namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// The stress-strain diagram of a concrete.
  /// </summary>
  public enum ConcDiagramType
  {
    Bilinear,
    Parabolic,
    DefinedByUser,
    ElasicPlastic,
  }
}
