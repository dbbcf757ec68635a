namespace CI.Common.CheckMember
{
  /// <summary>
  /// Creates the design members of a structural model.
  /// </summary>
  public interface ICheckStructMemberFactory
  {
    /// <summary>A new design member with the id, kept in the model's design members.</summary>
    IDesignMember CreateDesignMember(int id);
  }
}
