namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Roof-type helper of the BR wind screen: the roof pictures and attic heights of the EN helper,
    /// which the BR roof types share.
    /// </summary>
    public class WindCalcRoofTypesBR : WindCalcRoofTypes
    {
    }
}
