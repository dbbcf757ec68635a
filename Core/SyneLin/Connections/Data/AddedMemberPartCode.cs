namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The part of a member continuous through a joint that an operation applies to: the segment
  /// that begins or the one that ends at the joint.
  /// </summary>
  public enum AddedMemberPartCode
  {
    End,
    Begin,
  }
}
