namespace SyneLin.MprlModel
{
  /// <summary>
  /// The kinds of library materials. The mt... names are the same kinds under the names other files use;
  /// mtAll stands for any kind.
  /// </summary>
  public enum MaterialType
  {
    mtAll = 0,
    Steel = 1,
    mtSteel = Steel,
    Concrete = 2,
    mtConcrete = Concrete,
    Reinforcement = 3,
    mtReinforcement = Reinforcement,
    SteelStrands = 4,
    mtSteelStrands = SteelStrands,
    Welding = 5,
    mtWeld = Welding,
    Bolt = 6,
    BoltGrade = Bolt,
    mtBoltAssemblyGrade = Bolt,
    HeadedStud = 7,
    ShearStud = HeadedStud,
    Weld = Welding,
    Timber = 8,
  }
}
