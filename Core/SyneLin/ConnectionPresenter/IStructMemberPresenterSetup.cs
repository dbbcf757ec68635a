namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// What the presenters of a structure's members are drawn with: their palette.
  /// </summary>
  public interface IStructMemberPresenterSetup
  {
    PaletteSetting PaletteSetting { get; }
  }
}
