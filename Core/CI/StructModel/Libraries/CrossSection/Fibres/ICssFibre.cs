namespace CI.StructModel.Libraries.CrossSection.Fibres
{
  public interface ICssFibre
  {
  }
}
