namespace CI.StructModel.Libraries.CrossSection
{
  public interface ICssJoint
  {
  }
}
