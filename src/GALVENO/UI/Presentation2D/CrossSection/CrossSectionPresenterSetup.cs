/*
 * Holds the display options for a cross-section drawing together with a nested dimension setup,
 * and builds them in one of three ways: from fixed defaults, as a copy of another setup, or from
 * defaults whose dimension part may come from stored user settings. The copy constructor creates a
 * new DimensionPresenterSetup from the source's, so the two objects never share that nested setup.
 */
using CI.DataModel;

namespace GALVENO.UI.Presentation2D.CrossSection
{
	public class CrossSectionPresenterSetup :PersistentBase
	{
		public CrossSectionPresenterSetup()
		{
			DimensionSetup = new DimensionPresenterSetup();
			LcsRotation = 0;
			LabelCssAxis = true;
			MemberCss = false;
			TaperedCss = false;
			PresentComponentIndex = false;
			LabelJoints = false;
			ComponentIndexTextHeight = -0.005;

			FilterVertexesLabel = false;

			PresentedPhase = 123;
		}

		/// <summary>
		/// Reads source.DimensionSetup without a null check, so a null source, or a source whose
		/// nested setup is null, throws a NullReferenceException here.
		/// </summary>
		public CrossSectionPresenterSetup(CrossSectionPresenterSetup source)
		{
			DimensionSetup = new DimensionPresenterSetup(source.DimensionSetup);
			LcsRotation = source.LcsRotation;
			LabelCssAxis = source.LabelCssAxis;
			MemberCss = source.MemberCss;
			TaperedCss = source.TaperedCss;
			PresentComponentIndex = source.PresentComponentIndex;
			LabelJoints = source.LabelJoints;
			ComponentIndexTextHeight = source.ComponentIndexTextHeight;

			FilterVertexesLabel = source.FilterVertexesLabel;

			PresentedPhase = source.PresentedPhase;
		}

		/// <summary>
		/// Differs from the parameterless constructor only in the nested setup: true reads the
		/// dimension sizes from user settings, false uses fixed ones.
		/// </summary>
		public CrossSectionPresenterSetup(bool useUserSetting)
		{
			DimensionSetup = new DimensionPresenterSetup(useUserSetting);
			LcsRotation = 0;
			LabelCssAxis = true;
			MemberCss = false;
			TaperedCss = false;
			PresentComponentIndex = false;
			LabelJoints = false;
			ComponentIndexTextHeight = -0.005;

			FilterVertexesLabel = false;

			PresentedPhase = 123;
		}

		public DimensionPresenterSetup DimensionSetup { get; set; }

		public double LcsRotation { get; set; }

		public bool LabelCssAxis { get; set; }

		public bool MemberCss { get; set; }

		public bool TaperedCss { get; set; }

		public bool PresentComponentIndex { get; set; }

		public bool LabelJoints { get; set; }

		public double ComponentIndexTextHeight { get; set; }

		public bool FilterVertexesLabel { get; set; }

		public int PresentedPhase { get; set; }
	}
}
