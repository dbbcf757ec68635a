using CI.DataModel;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A member as it meets a connection point.
  /// </summary>
  public interface IConnectedMember
  {
    IConnectionPoint ConnectionPoint { get; }

    /// <summary>The member: a member of the structure or the design member it belongs to.</summary>
    IModelItem Member { get; set; }

    /// <summary>True for the member the others are joined to.</summary>
    bool IsBearing { get; set; }

    /// <summary>Where the member meets the point, as the open model gives it.</summary>
    int LocationFlag { get; }

    void SetLocationFlag(int locationFlag);

    IModelItem GetDesignMember();

    /// <summary>The design member, as the import names it.</summary>
    IModelItem DesignMember => GetDesignMember();

    /// <summary>True where the member runs on through the point.</summary>
    bool IsContinuous { get; set; }
  }
}
