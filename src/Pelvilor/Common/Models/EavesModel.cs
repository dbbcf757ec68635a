/*
 * Holds the inputs describing an eaves beam: geometry and spans, gutter and eaves lining data,
 * cladding type and weight, wind pressure and uplift, two vertical deflection limits, struts and a
 * reference to side-rail geometry. No value is computed or checked here.
 */
using System.ComponentModel;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using MyToolkit.Model;

namespace Pelvilor.Common.Models
{
    public class EavesModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The auto-implemented properties below assign without raising this event, so a change
        /// made through them sends no notification.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public double BeamLength { get; set; }

        public double Centres { get; set; }

        public WallCladdingType CladdingType { get; set; }

        public double CladdingWeight { get; set; }

        public double DistanceToSideRails { get; set; }

        public double EavesLiningHeight { get; set; }

        public double EavesLiningWeight { get; set; }

        public double GutterHeight { get; set; }

        public double GutterSelfWeight { get; set; }

        public double GutterWidth { get; set; }

        public bool IsGutter { get; set; }

        public Struts Struts { get; set; }

        public double VerticalDeflectionLimit { get; set; }

        public double VerticalDeflectionLimit2 { get; set; }

        public double WindPressure { get; set; }

        public double WindUplift { get; set; }

        public double RoofAngle { get; set; }

        public int Spans { get; set; }

        public SideRailsGeometry ReferencedSideRails { get; set; }
    }
}
