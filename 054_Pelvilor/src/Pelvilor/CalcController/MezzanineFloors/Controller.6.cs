namespace Pelvilor.CalcController.MezzanineFloors
{
    /// <summary>
    /// Calculation of mezzanine floors.
    /// </summary>
    public partial class Controller : CalculationController
    {
    }
}
