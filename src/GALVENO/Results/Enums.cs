using GALVENO.Results.Presenter;

namespace GALVENO.Results
{
    /// <summary>
    /// specify color model for display of reinforcement
    /// </summary>
    public enum TypeofColorsExtreme { 
      /// <summary>
      /// color logarithmicaly. No extremely small or large values
      /// </summary>
      No = 0, 
      /// <summary>
      /// correct color model in area between Mmin and Mmax (ignore sectoins up to 15% of area) or Nmin to Nmax
      /// </summary>
      Section = 1, 
      /// <summary>
      /// color linear
      /// </summary>
      All   = 2 }

}

namespace GALVENO.Results.Presenter
{
  /// <summary>
  /// type of results
  /// </summary>
  public enum ResultType
  {
    /// <summary>
    /// Numeric values 0 to 7 are fixed by explicit assignment, so reordering or inserting members
    /// keeps existing stored or compared values unchanged.
    /// </summary>
    Nx = 0,
    Ny = 1,
    Nxy = 2,
    Mx = 3,
    My = 4,
    Mxy = 5,
    /// <summary>
    /// Vxz and Vyz are transverse shear components, following the Nx and Mx naming pattern of
    /// membrane forces and moments above.
    /// </summary>
    Vxz = 6,
    Vyz = 7
  }
}
