namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Creates the extremes record of a member seen for the first time: every magnitude starts at
    /// zero, so the first combination sets them.
    /// </summary>
    public static class SectionForces3DModule
    {
        public static ExtremesSection3DForces NewSectionForces3DModule()
        {
            return new ExtremesSection3DForces();
        }
    }
}
