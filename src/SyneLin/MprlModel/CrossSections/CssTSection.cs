using SyneLin.MprlModel.CrossSections.Characteristics;
using System.ComponentModel;
using System.Text.Json;

namespace SyneLin.MprlModel.CrossSections
{
    /// <summary>
    /// Profile T.
    /// </summary>
    public class CssTSection: MprlCrossSection
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CssTSection()
        {
            // The dimension object must be a CssTSectionDimension, because B, D, tw, tf and rw
            // cast Dimension to it and throw otherwise.
            profileGeomentry = new CssTSectionDimension();
            cssCharacteristics = new MprlCssCharacteristics();
            cssType = CssType.CssType_Composed_T_Section;


        }
        /// <summary>
        /// Copying of profile
        /// </summary>
        /// <param name="profile"></param>
        public CssTSection(CssTSection profile): base(profile)
        {
            // These copy only the values of B, D, tf and tw into the dimension object of this
            // instance; rw and mirrorY are not copied here.
            B  = profile.B ;
            D  = profile.D ;
            tf = profile.tf;
            tw = profile.tw;
        }

        /// <summary>
        /// Getter and setter of dimensions
        /// </summary>
        public override IDimension Dimension
        {
            get
            {
                return profileGeomentry;
            }
            set
            {
                // No type check is made, so assigning a dimension of another type makes the B, D
                // and tw casts throw on the next access.
                profileGeomentry = value;
            }
        }

        /// <summary>
        /// Characteristics of cross-section
        /// </summary>
        public override IMprlCssCharacteristics Characteristics
        {
            get
            {
                return cssCharacteristics;
            }
            set
            {
                cssCharacteristics = value;
            }
        }

        /// <summary>
        /// Breadth baseployiny 
        /// </summary>
        public double B { get { return ((CssTSectionDimension)Dimension).B; } set { ((CssTSectionDimension)Dimension).B = value; } }

        /// <summary>
        /// Web height above fillet (overall height of section)
        /// </summary>
        public double D { get { return ((CssTSectionDimension)Dimension).D; } set { ((CssTSectionDimension)Dimension).D = value; } }

      

        /// <summary>
        /// Thickness of web (|)
        /// </summary>
        public double tw { get { return ((CssTSectionDimension)Dimension).tw; } set { ((CssTSectionDimension)Dimension).tw = value; } }

       
        /// <summary>
        /// Thickness of flange (thickness of _| is the same) constant
        /// </summary>
        public double tf { get { return ((ICssDimensionTSection)Dimension).tf; } set { ((ICssDimensionTSection)Dimension).tf = value; } }



        /// <summary>
        /// Radius of web (|) on the bend.
        /// </summary>
        public double rw { get { return ((ICssDimensionTSection)Dimension).rw; } set { ((ICssDimensionTSection)Dimension).rw = value; } }


        /// <summary>
        /// Serialize CssTSectionDimension
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DimensionSerialized
        {
            get
            {
                // If Dimension is not a CssTSectionDimension, 'as' yields null and the serializer
                // writes the JSON literal null.
                var dimension = this.Dimension as CssTSectionDimension;
                return JsonSerializer.Serialize(dimension);
            }
            set
            {
                // This replaces the dimension object instead of updating it, so references held to
                // the old one stop tracking this section.
                Dimension = JsonSerializer.Deserialize<CssTSectionDimension>(value);
            }
        }


    }
}
