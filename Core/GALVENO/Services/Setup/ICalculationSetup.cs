namespace GALVENO.Services.Setup
{
  /// <summary>
  /// The concrete calculation's setup that a design code's reinforcement rules are given
  /// (ReinfSectCodeOperations); its callers read none of its values yet.
  /// </summary>
  public interface ICalculationSetup
  {
  }
}
