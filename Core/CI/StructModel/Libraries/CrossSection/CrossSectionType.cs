namespace CI.StructModel.Libraries.CrossSection
{
  public enum CrossSectionType
  {
  }
}
