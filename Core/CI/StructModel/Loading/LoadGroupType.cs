namespace CI.StructModel.Loading
{
  public enum LoadGroupType
  {
    Permanent,
    Variable,
    Accidental
  }
}
