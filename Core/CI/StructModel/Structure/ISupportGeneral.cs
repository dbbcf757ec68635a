namespace CI.StructModel.Structure
{
  /// <summary>
  /// The support conditions in the three displacements and the three rotations.
  /// </summary>
  public interface ISupportGeneral
  {
    SupportTypeInDirrection SupportTypeX { get; set; }

    SupportTypeInDirrection SupportTypeY { get; set; }

    SupportTypeInDirrection SupportTypeZ { get; set; }

    SupportTypeInDirrection SupportTypeRX { get; set; }

    SupportTypeInDirrection SupportTypeRY { get; set; }

    SupportTypeInDirrection SupportTypeRZ { get; set; }

    /// <summary>
    /// Spring stiffness of the rotation about Y when SupportTypeRY is Flexible.
    /// </summary>
    double FlexibleStiffnessRY { get; set; }

    double FlexibleStiffnessY { get; set; }

    double FlexibleStiffnessRX { get; set; }
  }
}
