namespace CI.StructModel.Structure
{
  /// <summary>
  /// Creates the structural items of a model and adds them to it.
  /// </summary>
  public interface IStructureItemFactory
  {
    IElement1D CreateElement1D();

    IMember1D CreateMember1D();

    IPointSupportNode CreatePointSupportNode();

    IHingeElement1D CreateHingeElement1D();

    IAnalysisModelDescriptor CreateAnalysisModelDescriptor();
  }
}
