/*
 * Converts parameter sets read from open-model CrossSectionParameter objects into cross-section
 * objects for rolled and cold-formed steel shapes. Each private static converter reads named
 * numeric values, and sometimes inversion flags or an alignment enum, from the parameter object.
 * It then passes them by position, with the material, to one CssFactory builder and returns the
 * result. Some converters then set a CrossSectionType or a fabrication type, while the box and CF
 * converters return the factory result as it comes. The converters keep no state of their own, so
 * their call order does not matter, but each call's argument order must match the factory
 * signature.
 */
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using OpenModelCreator.Common;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Builds a rectangular hollow section from H, B and the LIP_T wall thickness, plus
		/// separate top and bottom thickness keys; the factory takes width before height, so B goes
		/// first.
		/// </summary>
		private static ICrossSection COnvertSteelRHS(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			var height = openObj1.GetParamDouble(ParamString.STEELSHAPE_H.Value);
			var width = openObj1.GetParamDouble(ParamString.STEELSHAPE_B.Value);
			var wallThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_LIP_T.Value);
			var topFlangeThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_TOP_T.Value);
			var bottomFlangeThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_BOTTOM_T.Value);
			// Only the INNER2 radius key feeds the corner radius of this section.
			var r1 = openObj1.GetParamDouble(ParamString.STEELSHAPE_R_INNER2.Value);

			var css = myCssFactory.Rhs(width, height, wallThickness, topFlangeThickness, bottomFlangeThickness, r1, material);

			// This converter marks the fabrication as rolled-not-treated instead of assigning
			// css.Type, so whatever Type the Rhs builder gives is kept.
			css.SetFabrication(FabricationType.RolledNotTreated);

			return css;
		}

		/// <summary>
		/// A circular hollow section needs only the outer diameter and the LIP_T wall thickness;
		/// Type is then set to HollowCircular after the factory returns.
		/// </summary>
		private static ICrossSection ConvertSteelCHS(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			var diameter = openObj1.GetParamDouble(ParamString.STEELSHAPE_Diameter.Value);
			var wallThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_LIP_T.Value);

			var css = myCssFactory.Chs(diameter, wallThickness, material);
			css.Type = CrossSectionType.HollowCircular;
			return css;
		}

		/// <summary>
		/// Rolled T reads depth, flange width and thickness, web thickness, three radii, a value
		/// from the Diameter key held as f4, a slope and a ZY inversion flag.
		/// </summary>
		private static ICrossSection ConvertRolledT(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			var depth = openObj1.GetParamDouble(ParamString.STEELSHAPE_H.Value);
			var t_width = openObj1.GetParamDouble(ParamString.STEELSHAPE_T_B.Value);
			var t_felangeThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_T_T.Value);
			var t_wallThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_T_W.Value);
			var k1 = openObj1.GetParamDouble(ParamString.STEELSHAPE_R_2.Value);
			var k2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_R_3.Value);
			var k3 = openObj1.GetParamDouble(ParamString.STEELSHAPE_R_INNER.Value);
			var f4 = openObj1.GetParamDouble(ParamString.STEELSHAPE_Diameter.Value);
			var t_alfa = openObj1.GetParamDouble(ParamString.STEELSHAPE_SLOPE.Value);
			var isInvertedZY = openObj1.GetParamBool(ParamString.CROSSSECTION_INVERT_ZY.Value);
			// The factory takes f4 right after the web thickness and before k1, k2 and k3, so the
			// call order differs from the order in which the values are read.
			var css = myCssFactory.TSection(depth, t_width, t_felangeThickness, t_wallThickness, f4, k1, k2, k3, t_alfa, isInvertedZY, material);
			css.Type = CrossSectionType.TSec;
			return css;
		}

		private static ICrossSection ConvertRolledI(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{

			var height = openObj1.GetParamDouble(ParamString.STEELSHAPE_H.Value);
			var width = openObj1.GetParamDouble(ParamString.STEELSHAPE_B.Value);
			var flangeThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_TOP_T.Value);
			var wallThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_LIP_T.Value);
			var r1 = openObj1.GetParamDouble(ParamString.STEELSHAPE_R_INNER.Value);
			var thickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_TF.Value);
			var bottomFlangeThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_BOTTOM_T.Value);

			// The scheme argument comes from GetSchemeType applied to the same parameter object,
			// as in most converters below.
			var css = myCssFactory.IBeam(height, width, thickness, wallThickness, bottomFlangeThickness, r1, flangeThickness, material, GetSchemeType(openObj1));
			css.Type = CrossSectionType.Isection;
			return css;
		}

		/// <summary>
		/// The channel uses its own U-specific flange and web keys and three radii, and reads its
		/// mirror flag from INVERT_YZ.
		/// </summary>
		private static ICrossSection ConvertRolledU(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			var height = openObj1.GetParamDouble(ParamString.STEELSHAPE_H.Value);
			var width = openObj1.GetParamDouble(ParamString.STEELSHAPE_B.Value);
			var flangeThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_U_TF.Value);
			var wallThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_U_TW.Value);
			var r1 = openObj1.GetParamDouble(ParamString.STEELSHAPE_R_1.Value);
			var r2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_U_R2.Value);
			var r3 = openObj1.GetParamDouble(ParamString.STEELSHAPE_R_INNER.Value);
			var isInverted = openObj1.GetParamBool(ParamString.CROSSSECTION_INVERT_YZ.Value);

			var css = myCssFactory.UChannel(height, width, flangeThickness, wallThickness, r1, r2, r3, isInverted, material, GetSchemeType(openObj1));
			css.Type = CrossSectionType.Channel;
			return css;
		}


		/// <summary>
		/// The angle reads both the ZY and the YZ inversion flags, so it can be mirrored about
		/// either axis, and it takes its two thicknesses from LIP_T and BOTTOM_T.
		/// </summary>
		private static ICrossSection ConvertRolledAngle(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{

			var height = openObj1.GetParamDouble(ParamString.STEELSHAPE_H.Value);
			var width = openObj1.GetParamDouble(ParamString.STEELSHAPE_B.Value);
			var r1 = openObj1.GetParamDouble(ParamString.STEELSHAPE_R_1.Value);
			var wallThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_LIP_T.Value);
			var flangeThickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_BOTTOM_T.Value);
			var isInvertedZY = openObj1.GetParamBool(ParamString.CROSSSECTION_INVERT_ZY.Value);
			var isInvertedYZ = openObj1.GetParamBool(ParamString.CROSSSECTION_INVERT_YZ.Value);
			// The factory takes the LIP_T wall thickness before r1, which is the reverse of the
			// order in which the two are read.
			var css = myCssFactory.RolledAngle(height, width, wallThickness, r1, flangeThickness, isInvertedZY, isInvertedYZ, material);

			css.Type = CrossSectionType.Angle;

			return css;
		}

		/// <summary>
		/// In the box triangle the variable named height holds TS_B1 and width holds BOX_H; after
		/// the material the call passes them in the order height, h2, thickness, width, width2.
		/// </summary>
		private static ICrossSection ConvertBoxTriangle(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			var thickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_BOX_T.Value);
			var height = openObj1.GetParamDouble(ParamString.STEELSHAPE_TS_B1.Value);
			var width = openObj1.GetParamDouble(ParamString.STEELSHAPE_BOX_H.Value);
			var width2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_T_H.Value);
			var h2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_H.Value);
			var isInvertedZY = openObj1.GetParamBool(ParamString.CROSSSECTION_INVERT_ZY.Value);

			return myCssFactory.BoxTriangle(material, height, h2, thickness, width, width2, isInvertedZY, GetSchemeType(openObj1));
		}

		/// <summary>
		/// Box delta reads eight dimensions, a ZY flag and an alignment that GetParamStringEnum
		/// parses from a string into CssAlignment.
		/// </summary>
		private static ICrossSection ConvertBoxDelta(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			var thickness = openObj1.GetParamDouble(ParamString.STEELSHAPE_DELTA_T.Value);
			var height = openObj1.GetParamDouble(ParamString.STEELSHAPE_TS_H.Value);
			var width = openObj1.GetParamDouble(ParamString.STEELSHAPE_TS_B1.Value);
			var width2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_BOX_H.Value);
			var width3 = openObj1.GetParamDouble(ParamString.STEELSHAPE_TS_B2.Value);
			var h2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_TS_B.Value);
			var h3 = openObj1.GetParamDouble(ParamString.STEELSHAPE_DELTA_B.Value);
			var h4 = openObj1.GetParamDouble(ParamString.STEELSHAPE_T_H.Value);
			var alignment = openObj1.GetParamStringEnum<CssAlignment>(ParamString.CROSSSECTION_ALIGNMENT.Value);
			var isInvertedZY = openObj1.GetParamBool(ParamString.CROSSSECTION_INVERT_ZY.Value);

			// In key terms the call passes TS_B, TS_B2, TS_H, DELTA_T, TS_B1, BOX_H, T_H and
			// DELTA_B in that order, then the alignment and the flag.
			return myCssFactory.BoxDelta(material, h2, width3, height, thickness, width, width2, h4, h3, alignment, isInvertedZY, GetSchemeType(openObj1));
		}

		/// <summary>
		/// This CF variant reads eight dimensions and no inversion flag.
		/// </summary>
		private static ICrossSection ConvertCF2Cpo(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			var width = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_H.Value);
			var width2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_TS_B1.Value);
			var height = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_T.Value);
			var width3 = openObj1.GetParamDouble(ParamString.STEELSHAPE_AXIS_D.Value);
			var width4 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_H2.Value);
			var height2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_B.Value);
			var height3 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_B3.Value);
			var height4 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_B2.Value);

			// height4, which holds CII_B2, is passed before height3, which holds CII_B3.
			return myCssFactory.CussacF2Cpo(width, width2, height, width3, width4, height2, height4, height3, material, GetSchemeType(openObj1));
		}

		/// <summary>
		/// Reads the same first five keys as the other CF converters, plus CII_B, CII_B2 and a YZ
		/// mirror flag, and passes them to CussacFCpo.
		/// </summary>
		private static ICrossSection ConvertCFCp(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			var width = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_H.Value);
			var width2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_TS_B1.Value);
			var height = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_T.Value);
			var width3 = openObj1.GetParamDouble(ParamString.STEELSHAPE_AXIS_D.Value);
			var width4 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_H2.Value);
			var height3 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_B2.Value);
			var height2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_B.Value);
			var isInvertedYZ = openObj1.GetParamBool(ParamString.CROSSSECTION_INVERT_YZ.Value);

			return myCssFactory.CussacFCpo(width, width2, height, width3, width4, height2, height3, isInvertedYZ, material, GetSchemeType(openObj1));
		}

		/// <summary>
		/// Six dimensions ending with CII_B3, and no inversion flag.
		/// </summary>
		private static ICrossSection ConvertCF2Co(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			var width = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_H.Value);
			var width2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_TS_B1.Value);
			var height = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_T.Value);
			var width3 = openObj1.GetParamDouble(ParamString.STEELSHAPE_AXIS_D.Value);
			var width4 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_H2.Value);
			var height3 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_B3.Value);

			return myCssFactory.CussacF2Co(width, width2, height, width3, width4, height3, material, GetSchemeType(openObj1));
		}

		/// <summary>
		/// Uses only the five keys shared by these CF converters (CII_H, TS_B1, CII_T, AXIS_D,
		/// CII_H2) plus a YZ flag.
		/// </summary>
		private static ICrossSection ConvertCFC(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			var width = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_H.Value);
			var width2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_TS_B1.Value);
			var height = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_T.Value);
			var width3 = openObj1.GetParamDouble(ParamString.STEELSHAPE_AXIS_D.Value);
			var width4 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_H2.Value);
			var isInvertedYZ = openObj1.GetParamBool(ParamString.CROSSSECTION_INVERT_YZ.Value);

			return myCssFactory.CussacFCsym(width, width2, height, width3, width4, isInvertedYZ, material, GetSchemeType(openObj1));
		}

		/// <summary>
		/// The variables are read as width from TS_B1 and width2 from CII_H but passed swapped, so
		/// CII_H still goes first and TS_B1 second, as in the other CF builders; the fourth value
		/// comes from CII_D instead of AXIS_D.
		/// </summary>
		private static ICrossSection ConvertCFU(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			var width = openObj1.GetParamDouble(ParamString.STEELSHAPE_TS_B1.Value);
			var width2 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_H.Value);
			var height = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_T.Value);
			var width3 = openObj1.GetParamDouble(ParamString.STEELSHAPE_CII_D.Value);
			var isInvertedYZ = openObj1.GetParamBool(ParamString.CROSSSECTION_INVERT_YZ.Value);

			return myCssFactory.CussacFU(width2, width, height, width3, isInvertedYZ, material, GetSchemeType(openObj1));
		}
	}
}
