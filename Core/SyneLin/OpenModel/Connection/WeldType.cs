namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A weld's kind in the open model; it takes the names of the connection model's WeldTypeCode, by which
  /// a weld's kind is converted.
  /// </summary>
  public enum WeldType
  {
    NoWeld, Fillet, DoubleFillet, Butt, PartialPenetrationButt, FilletButt, Intermittent, CopedFlatBar,
    FilletDouble, CornerFillet, CornerDoubleFillet, Pjp, Bevel, ButtSingleBevel, ButtDoubleBevel, PjpRear, LengthAtHaunch,
    FilletRear, Contact, JSquareGroove, JGroove, VGroove, UGroove, CornerConcave, CornerFlush, Type1A, Type2, ContourPart,
    BlockVertex, Vertex, Coped, Hollow, DoubleBevelFillet, PartialPenetrationBevel, IntermittentWeld, CONTACT, SquareButt,
    BoltRing, Corner, DoubleBevel, NotSpecified, IgnoreWeld, None,
  }
}
