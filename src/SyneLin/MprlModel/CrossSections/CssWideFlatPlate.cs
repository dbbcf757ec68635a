/*
 * Describes a wide flat plate cross-section whose dimensions and characteristics live in inherited
 * fields, exposed through the overridden Dimension and Characteristics properties, with
 * DimensionSerialized writing the dimensions to and reading them from JSON text.
 */
using System.ComponentModel;
using SyneLin.MprlModel.CrossSections.Characteristics;
using System.Text.Json;

namespace SyneLin.MprlModel.CrossSections
{
    /// <summary>
    /// Wide flat plate.
    /// </summary>
    public class CssWideFlatPlate : MprlCrossSection
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CssWideFlatPlate()
        {
            // Each new plate gets its own fresh dimension and characteristics objects, so
            // DimensionSerialized's cast finds a CssWideFlatPlateDimension.
            profileGeomentry = new CssWideFlatPlateDimension();
            cssCharacteristics = new MprlCssCharacteristics();
            cssType = CssType.CssType_Wide_Flat_Plate;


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
                // Any IDimension is accepted; with another type, DimensionSerialized writes the
                // JSON text null.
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
        /// Serialize CssWideFlatPlateDimension
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DimensionSerialized
        {
            get
            {
                var dimension = this.Dimension as CssWideFlatPlateDimension;
                return JsonSerializer.Serialize(dimension);
            }
            set
            {
                // A new object replaces the current one, so earlier references to the old
                // dimension keep old values.
                Dimension = JsonSerializer.Deserialize<CssWideFlatPlateDimension>(value);
            }
        }


    }
}
