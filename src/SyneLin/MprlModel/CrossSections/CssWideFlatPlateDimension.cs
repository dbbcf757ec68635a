/*
 * Holds a plate's D and B; GetShallowCopy's memberwise copy is independent, since both fields are
 * doubles.
 */
using CI.DataModel;

namespace SyneLin.MprlModel.CrossSections
{
    public class CssWideFlatPlateDimension : ICssDimensionWideFlatPlate, CI.DataModel.ICopyable
    {
        public double D { get; set; }

        public double B { get; set; }

        public object GetShallowCopy()
        {
            return this.MemberwiseClone();
        }


    }
}
