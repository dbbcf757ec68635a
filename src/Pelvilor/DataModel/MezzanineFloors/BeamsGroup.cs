/*
 * Value-type record of a beam group's profile name, plate thickness and load width.
 */
namespace Pelvilor.DataModel.MezzanineFloors
{
    public struct BeamsGroup
    {
        public string ProfileName;
        public double PlateThickness;
        public double LoadWidth;
    }
}
