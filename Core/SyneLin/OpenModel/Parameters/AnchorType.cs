namespace SyneLin.OpenModel.Parameters
{
  /// <summary>
  /// The kind of an anchor's embedded end; it takes the names of the connection model's AnchorType, by
  /// which an anchor's kind is converted.
  /// </summary>
  public enum AnchorType
  {
    Other, Bolt, WasherPlateRectangular, WasherPlateCircular, HeadedStud, BentReinforcement, Anchor1, Anchor2, Hook,
    CastInWasher, WeldedWasher, HeadedHookedStud,
  }
}
