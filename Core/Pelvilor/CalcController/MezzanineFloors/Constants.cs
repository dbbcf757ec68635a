namespace Pelvilor.CalcController.MezzanineFloors
{
    /// <summary>
    /// Name prefixes of the floor beams by the girder flange they lie on: beams A on the top
    /// flange, beams B on the bottom flange (the names the view model gives the two collections).
    /// </summary>
    public static class Constants
    {
        public const string TOP_FLANGE = "A";

        public const string BOTTOM_FLANGE = "B";
    }
}
