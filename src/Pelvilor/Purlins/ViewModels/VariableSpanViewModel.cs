/*
 * Wraps a VariableSpan for binding and raises a change notification from each setter that changes
 * a value. Length and Profile read and write the model directly, while overlaps, struts and the
 * reinforcement text are held only in this view model. The reinforcement flag links the two: the
 * constructor derives it from the model, and toggling it copies the span's profile into the
 * model's reinforcement or clears it.
 */
using MyToolkit.Model;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.Purlins.ViewModels
{
	public class VariableSpanViewModel : ObservableObject
	{
		private bool _isReinforcement;
		private double _overlapBeg;
		private double _overlapEnd;
		private string _reinforcement;
		private int _struts;

		public VariableSpanViewModel(VariableSpan model)
		{
			Model = model;

			// The flag starts false, so a model that already has a reinforcement runs the true
			// branch, which replaces that reinforcement with the current profile.
			InitIsReinforcement();
		}

		public bool IsReinforcement
		{
			get => _isReinforcement;
			set
			{
				if (_isReinforcement == value)
					return;

				_isReinforcement = value;
				RaisePropertyChanged(() => IsReinforcement);

				var varFirst = Model as VariableSpanFirst;
				var varLast = Model as VariableSpanLast;

				if (_isReinforcement)
				{
					// Any model that is not a VariableSpanFirst is written to as a
					// VariableSpanLast.
					if (varFirst != null)
						varFirst.Reinforcement = Model.Profile;
					else
						varLast.Reinforcement = Model.Profile;

					Reinforcement = Model.Profile;
				}
				else
				{
					if (varFirst != null)
						varFirst.Reinforcement = null;
					else
						varLast.Reinforcement = null;

					Reinforcement = null;
				}
			}
		}

		public double Length
		{
			get => Model.Length;
			set
			{
				if (value == Model.Length)
					return;

				Model.Length = value;
				RaisePropertyChanged(() => Length);
			}
		}

		public double OverlapBeg
		{
			get => _overlapBeg;
			set
			{
				if (value == _overlapBeg)
					return;

				_overlapBeg = value;
				RaisePropertyChanged(() => OverlapBeg);
			}
		}

		public double OverlapEnd
		{
			get => _overlapEnd;
			set
			{
				if (value == _overlapEnd)
					return;

				_overlapEnd = value;
				RaisePropertyChanged(() => OverlapEnd);
			}
		}

		public string Profile
		{
			get => Model.Profile;
			set
			{
				if (value != Model.Profile)
				{
					Model.Profile = value;

					//if user set profile and has reinforcement, make sure we store the new reinforcement profile so it will persist
					if (IsReinforcement)
					{
						// Setting true alone would stop at the equality guard, so going through
						// false first copies the new profile into the reinforcement again.
						IsReinforcement = false;
						IsReinforcement = true;
					}
				}

				// Raised even when the value is unchanged.
				RaisePropertyChanged(() => Profile);
			}
		}

		public string Reinforcement
		{
			get => _reinforcement;
			set
			{
				if (value == _reinforcement)
					return;

				_reinforcement = value;
				RaisePropertyChanged(() => Reinforcement);
			}
		}

		public int Struts
		{
			get => _struts;
			set
			{
				if (value == _struts)
					return;

				_struts = value;
				RaisePropertyChanged(() => Struts);
			}
		}

		public bool ReinforcementEnable { get; set; }

		internal VariableSpan Model { get; private set; }

		private void InitIsReinforcement()
		{
			if (Model is VariableSpanFirst varFirst)
				IsReinforcement = varFirst.Reinforcement != null;
			else if (Model is VariableSpanLast varLast)
				IsReinforcement = varLast.Reinforcement != null;
		}
	}
}
