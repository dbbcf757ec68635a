/*
 * Stores how dimension lines and their text are drawn on a cross-section, seeded either from
 * per-user application settings or from fixed values. Every constructor except the copy
 * constructor leaves the five display flags (unit symbol, structural length unit, separated
 * scenes, line type, special points) at the same values. Only the size and spacing values depend
 * on where the setup is seeded from. SetSizeAboutOutputDevice later overwrites all ten values at
 * once.
 */
using CI.DataModel;
using GALVENO.UI.Properties;

namespace GALVENO.UI.Presentation2D.CrossSection
{
	public class DimensionPresenterSetup : PersistentBase
	{
		public DimensionPresenterSetup()
		{
			InitFromUserLocalSettings();
			ShowDimensionLineUnitSymbol = false;
			StructLengthUnit = false;
			DimLinesInSeparatedScenes = false;
			DimLineType = CssDimLineType.Standard;
			LabelSpecialPoints = false;
		}

		public DimensionPresenterSetup(bool useUserSetting)
		{
			// With the shipped setting defaults, the true branch starts text height and line
			// distance at 0.004 each; the false branch gives 0.005 and 0.05 instead.
			if (useUserSetting)
				InitFromUserLocalSettings();
			else
			{
				DimensionTextHeight = 0.005;
				DistDimLines = 0.05;
				DistDimLinesAuto = true;
				FixedTextHeightForDimension = true;
				LcsRotation = 0;
			}

			ShowDimensionLineUnitSymbol = false;
			StructLengthUnit = false;
			DimLinesInSeparatedScenes = false;
			DimLineType = CssDimLineType.Standard;
			LabelSpecialPoints = false;
		}

		public DimensionPresenterSetup(DimensionPresenterSetup source)
		{
			DimensionTextHeight = source.DimensionTextHeight;
			DistDimLines = source.DistDimLines;
			DistDimLinesAuto = source.DistDimLinesAuto;
			FixedTextHeightForDimension = source.FixedTextHeightForDimension;
			ShowDimensionLineUnitSymbol = source.ShowDimensionLineUnitSymbol;
			LcsRotation = source.LcsRotation;
			StructLengthUnit = source.StructLengthUnit;
			DimLinesInSeparatedScenes = source.DimLinesInSeparatedScenes;
			DimLineType = source.DimLineType;
			LabelSpecialPoints = source.LabelSpecialPoints;
		}

		public void SetSizeAboutOutputDevice()
		{
			// Slightly smaller text than the 0.005 chosen by the constructor's non-user branch.
			DimensionTextHeight = 0.004;
			DistDimLines = 0.05;
			DistDimLinesAuto = true;
			FixedTextHeightForDimension = true;
			ShowDimensionLineUnitSymbol = false;
			LcsRotation = 0;
			StructLengthUnit = false;
			DimLinesInSeparatedScenes = false;
			DimLineType = CssDimLineType.Standard;
			LabelSpecialPoints = false;
		}

		public double DimensionTextHeight { get; set; }
		public double DistDimLines { get; set; }
		public bool DistDimLinesAuto { get; set; }
		public bool FixedTextHeightForDimension { get; set; }
		public bool ShowDimensionLineUnitSymbol { get; set; }
		public double LcsRotation { get; set; }
		public bool StructLengthUnit { get; set; }
		public bool DimLinesInSeparatedScenes { get; set; }
		public CssDimLineType DimLineType { get; set; }
		public bool LabelSpecialPoints { get; set; }

		/// <summary>
		/// Fills only four values from Settings.Default and resets LcsRotation. Callers must set
		/// the remaining five flags afterwards, as each constructor does.
		/// </summary>
		private void InitFromUserLocalSettings()
		{
			DimensionTextHeight = Settings.Default.HeightTextDimension;
			DistDimLines = Settings.Default.DistDimLines;
			DistDimLinesAuto = Settings.Default.DistDimLinesAuto;
			FixedTextHeightForDimension = Settings.Default.FixedTextHeightForDimension;
			LcsRotation = 0;
		}
	}
}
