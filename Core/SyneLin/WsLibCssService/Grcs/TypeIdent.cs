namespace SyneLin.WsLibCssService.Grcs
{
  /// <summary>
  /// How the reinforcement's dimensions to the section's edges are given (the reinforcement setup
  /// names its default; no file gives the others).
  /// </summary>
  public enum TypeIdent
  {
    grEdge = 0,
  }
}
