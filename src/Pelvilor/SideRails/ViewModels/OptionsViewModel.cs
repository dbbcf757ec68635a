/*
 * Backs the side-rail calculation settings dialog. OnOpen fills the bindable properties from a
 * SideRailsCalculationSettings object, and the view edits them with change notification through
 * SetProperty. GetResult then builds a settings object from the edited values. OnOpen must run
 * before GetResult, because the array properties stay null until OnOpen sets them. Both directions
 * pair a reflection copy with explicit assignments for the four array properties.
 */
using CI.Common;
using Prism.Mvvm;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.SideRails;
using Pelvilor.Resources.Properties;
using System.Linq;

namespace Pelvilor.SideRails.ViewModels
{
	public class OptionsViewModel : BindableBase, IDialogWindowViewModel
	{
		private bool _distorsion;
		private StiffnessesType _stiffForDefl;
		private double _cWRF;

		/// <summary>
		/// Array-valued settings, which OnOpen fills with copies of the caller's arrays.
		/// </summary>
		private double[] _alphaBetaA;
		private double[] _alphaMfz;
		private double[] _slendernessLimLower;
		private double _slendernessLimUpper;
		private double[] _eta;
		private bool _isEta;
		private bool _simpleButtBeam;
		private bool _customMcrCoef;
		private double _c1e;
		private double _c2e;
		private double _c3e;
		private double _c1i;
		private double _c2i;
		private double _c3i;
		private CheckedCond _checkedConditions;
		private double _alphaZg;


		public string Title {
			get { return Resources.Properties.Resources.MenuCalcSettings;}
		}

		public bool Distorsion {
			set { SetProperty(ref _distorsion, value); }
			get { return _distorsion; }
		}

		public StiffnessesType StiffForDefl {
			set { SetProperty(ref _stiffForDefl, value); }
			get { return _stiffForDefl; }
		}

		public double CWRF
		{
			set { SetProperty(ref _cWRF, value); }
			get { return _cWRF; }
		}
		public double[] AlphaBetaA
		{
			set { SetProperty(ref _alphaBetaA, value); }
			get { return _alphaBetaA; }
		}
		public double[] AlphaMfz
		{
			set { SetProperty(ref _alphaMfz, value); }
			get { return _alphaMfz; }
		}
		public double[] SlendernessLimLower
		{
			set { SetProperty(ref _slendernessLimLower, value); }
			get { return _slendernessLimLower; }
		}
		public double SlendernessLimUpper
		{
			set { SetProperty(ref _slendernessLimUpper, value); }
			get { return _slendernessLimUpper; }
		}
		public double[] Eta
		{
			set { SetProperty(ref _eta, value); }
			get { return _eta; }
		}
		public bool IsEta
		{
			set { SetProperty(ref _isEta, value); }
			get { return _isEta; }
		}
		public bool SimpleButtBeam
		{
			set { SetProperty(ref _simpleButtBeam, value); }
			get { return _simpleButtBeam; }
		}
		public bool CustomMcrCoef {
			set { SetProperty(ref _customMcrCoef, value); }
			get { return _customMcrCoef; }
		}

		public double C1e {
			set { SetProperty(ref _c1e, value); }
			get { return _c1e; }
		}
		public double C2e {
			set { SetProperty(ref _c2e, value); }
			get { return _c2e; }
		}
		public double C3e {
			set { SetProperty(ref _c3e, value); }
			get { return _c3e; }
		}
		public double C1i {
			set { SetProperty(ref _c1i, value); }
			get { return _c1i; }
		}
		public double C2i {
			set { SetProperty(ref _c2i, value); }
			get { return _c2i; }
		}
		public double C3i {
			set { SetProperty(ref _c3i, value); }
			get { return _c3i; }
		}
		public CheckedCond CheckedConditions
		{
			set { SetProperty(ref _checkedConditions, value); }
			get { return _checkedConditions; }
		}

		public double AlphaZg
		{
			set { SetProperty(ref _alphaZg, value); }
			get { return _alphaZg; }
		}

		/// <summary>
		/// Starts from SideRailsCalculationSettings.Default and copies this view model's properties
		/// onto it, passing the array names in referenceProperties. It then assigns the arrays and
		/// IsEta directly. The arrays are handed over without copying, so the returned settings
		/// share the same array instances as this view model.
		/// </summary>
		public object GetResult()
		{
			var result = SideRailsCalculationSettings.Default;
			ReflectionTools.CopyProperties(this, result, true, referenceProperties);
			result.AlphaBetaA = AlphaBetaA;
			result.AlphaMfz = AlphaMfz;
			result.SlendernessLimLower = SlendernessLimLower;
			result.Eta = Eta;
			result.IsEta = IsEta;

			return result;
		}

		/// <summary>
		/// data must be a SideRailsCalculationSettings; for any other object the as cast gives null
		/// and the property reads below fail.
		/// </summary>
		public void OnOpen(object data)
		{
			var settings = data as SideRailsCalculationSettings;

			ReflectionTools.CopyProperties(settings, this, false, referenceProperties);

			// ToArray makes fresh arrays, so element edits made in the dialog leave the caller's
			// settings arrays untouched.
			AlphaBetaA = settings.AlphaBetaA.ToArray();
			AlphaMfz = settings.AlphaMfz.ToArray();
			SlendernessLimLower = settings.SlendernessLimLower.ToArray();
			Eta = settings.Eta.ToArray();
			// These scalars are assigned straight from settings after the reflection copy, so
			// their final values come from settings whatever that copy did with them.
			IsEta = settings.IsEta;
			CustomMcrCoef = settings.CustomMcrCoef;
			C1e = settings.C1e;
			C2e= settings.C2e;
			C3e= settings.C3e;
			C1i= settings.C1i;
			C2i= settings.C2i;
			C3i= settings.C3i;
			AlphaZg= settings.AlphaZg;
			CheckedConditions = settings.CheckedConditions;
        }

		public OptionsViewModel()
		{

		}

        /// <summary>
        /// Names of the four array properties, passed to both CopyProperties calls; the same four
        /// are also assigned explicitly next to those calls.
        /// </summary>
        private static readonly string[] referenceProperties = new[] { "AlphaBetaA", "AlphaMfz", "SlendernessLimLower", "Eta" };
	}
}
