using CI.DataModel;

namespace SyneLin.MprlModel.CrossSections
{
    /// <summary>
    /// Dimensions of T cross-section
    /// </summary>
    public class CssTSectionDimension: CssISectionDimension,ICssDimensionTSection
    {
        /// <summary>
        /// Construktor
        /// </summary>
        public CssTSectionDimension()
        {

            // Default is virtual and overridden here, so the values set below replace whatever the
            // base class would assign.
            Default();
        }


        /// <summary>
        /// Indicates if section is mirroring according to z axis.
        /// </summary>
        public bool mirrorY { get; set; }

        /// <summary>
        /// Construction of defaults
        /// </summary>
        protected override void Default()
        {
            // Lengths are in metres: a 0.460 wide, 0.800 deep section with a 0.050 flange and a
            // 0.04 web.
            B = 0.460;
            D = 0.800;
            tf = 0.050;
            tw = 0.04;
            rw = 0.050;
            tapperF = 0.00;
            // r1 is kept just above zero rather than at zero.
            r1 = 0.0001;

            this.mirrorY=false;
        }



    }
}
