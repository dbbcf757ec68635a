/*
 * Keeps properties of two objects in step by reflection. Bind pairs a property on the first object
 * with one on the second, and values are copied across by change notifications or by the
 * CopyFirstToSecond and CopySecondToFirst calls. The constructor chosen by the arguments' static
 * types sets the direction. Plain objects get no automatic copying, an INotifyPropertyChanged
 * first object copies first to second, and two such objects copy both ways. Per-property flags
 * mark a copy in progress, so the event raised by the target's setter is not copied back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Threading;


namespace Pelvilor.Common
{
	/// <summary>
	/// Bind two objects properties
	/// </summary>
	public class PropertyBinder
	{
		private readonly object _first;
		private readonly object _second;
		private readonly bool _async;
		private readonly Dictionary<string, PropertyInfo> _firstProperies = new Dictionary<string, PropertyInfo>();
		private readonly Dictionary<string, PropertyInfo> _secondProperties = new Dictionary<string, PropertyInfo>();
		/// <summary>
		/// Each first property maps to one second property. Both name dictionaries use Add, so
		/// binding the same name twice on either side throws ArgumentException.
		/// </summary>
		private readonly Dictionary<PropertyInfo, PropertyInfo> _binds1to2 = new Dictionary<PropertyInfo, PropertyInfo>();
		/// <summary>
		/// True while a value is read from this property and written to its partner; the handler
		/// for the opposite direction checks it to stop an echo.
		/// </summary>
		private readonly Dictionary<PropertyInfo, bool> _accessingFirstProperty = new Dictionary<PropertyInfo, bool>();
		private readonly Dictionary<PropertyInfo, bool> _accessingSecondProperty = new Dictionary<PropertyInfo, bool>();

		/// <summary>
		/// Create property binder
		/// </summary>
		public PropertyBinder(object first, object second, bool async = true)
		{
			_first = first;
			_second = second;
			_async = async;
		}

		/// <summary>
		/// Create property binder
		/// </summary>
		public PropertyBinder(INotifyPropertyChanged first, object second, bool async = true)
			:this((object)first, second, async)
		{
			first.PropertyChanged += OnFirstObjectPropertyChanged;
		}

		/// <summary>
		/// Create property binder
		/// </summary>
		public PropertyBinder(INotifyPropertyChanged first, INotifyPropertyChanged second, bool async = true)
			:this(first, (object)second, async)
		{
			// Chains to the constructor above, so both objects end up subscribed.
			second.PropertyChanged += OnSecondObjectPropertyChanged;
		}

		/// <summary>
		/// Bind two property names, using one way binding
		/// </summary>
		/// <param name="propertyNameFirst"></param>
		/// <param name="propertyNameSecond"></param>
		/// <returns></returns>
		public PropertyBinder Bind(string propertyNameFirst, string propertyNameSecond)
		{
			var firstType = _first.GetType();
			var secondType = _second.GetType();
			var firstProperty = firstType.GetProperty(propertyNameFirst);
			var secondProperty = secondType.GetProperty(propertyNameSecond);
			if (firstProperty == null)
				throw new ArgumentException("The class " + firstType.Name + " does not have a parameter called " + propertyNameFirst, "propertyNameFirst");

			if (secondProperty == null)
				throw new ArgumentException("The class " + secondType.Name + " does not have a parameter called " + propertyNameSecond, "propertyNameSecond");

			_firstProperies.Add(propertyNameFirst, firstProperty);
			_secondProperties.Add(propertyNameSecond, secondProperty);
			this._accessingFirstProperty.Add(firstProperty, false);
			this._accessingSecondProperty.Add(secondProperty, false);
			_binds1to2.Add(firstProperty, secondProperty);

			return this;
		}

		/// <summary>
		/// Copy all property values
		/// </summary>
		public void CopyFirstToSecond()
		{
			foreach (var kv in _binds1to2)
			{
				CopyFirstToSecondInternal(kv.Key, kv.Value);
			}
		}

		/// <summary>
		/// Copy all property values
		/// </summary>
		public void CopySecondToFirst()
		{
			foreach (var kv in _binds1to2)
			{
				CopySecondToFirstInternal(kv.Key, kv.Value);
			}
		}

		/// <summary>
		/// Unbind
		/// </summary>
		public void Kill()
		{
			INotifyPropertyChanged notifyPropertyChanged = _first as INotifyPropertyChanged;
			if (notifyPropertyChanged != null)
				notifyPropertyChanged.PropertyChanged -= OnFirstObjectPropertyChanged;

			notifyPropertyChanged = _second as INotifyPropertyChanged;
			if (notifyPropertyChanged != null)
				notifyPropertyChanged.PropertyChanged -= OnSecondObjectPropertyChanged;
		}

		private void OnFirstObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			PropertyInfo firstProperty;
			// Names never passed to Bind are ignored.
			if (!_firstProperies.TryGetValue(e.PropertyName, out firstProperty))
				return;

			PropertyInfo secondProperty;
			if (_binds1to2.TryGetValue(firstProperty, out secondProperty))
			{
				// Set while a second-to-first copy is running; copying that change back would
				// start a loop.
				if (this._accessingSecondProperty[secondProperty])
					return;

				if (_async)
					CopyFirstToSecondInternalAsync(firstProperty, secondProperty);
				else
					CopyFirstToSecondInternal(firstProperty, secondProperty);
			}
		}

		private void OnSecondObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			PropertyInfo secondProperty;
			if (!_secondProperties.TryGetValue(e.PropertyName, out secondProperty))
				return;

			// Linear search for the bind whose second property matches. Each second property can
			// be bound only once, so the first match is the only one.
			foreach (var kv in _binds1to2)
			{
				if (kv.Value == secondProperty)
				{
					if (this._accessingFirstProperty[kv.Key])
						return;

					if (_async)
						CopySecondToFirstInternalAsync(kv.Key, secondProperty);
					else
						CopySecondToFirstInternal(kv.Key, secondProperty);
					return;
				}
			}
		}

		private void CopyFirstToSecondInternalAsync(PropertyInfo first, PropertyInfo second)
		{
			// The copy is queued on the dispatcher of the calling thread, if it has one, so it runs
			// after the current handler returns; otherwise it runs at once.
			var dispatcher = Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
			if (dispatcher == null)
			{
				this.CopyFirstToSecondInternal(first, second);
				return;
			}
			dispatcher.InvokeAsync(() =>
			{
				// The value is read when the queued copy runs, not when the event fired. If the
				// source changes to A and then to B before then, both queued copies write B.
				this.CopyFirstToSecondInternal(first, second);
			});
		}

		private void CopyFirstToSecondInternal(PropertyInfo first, PropertyInfo second)
		{
			try
			{
				if (this._accessingSecondProperty[second])
				{
					return;
				}

				// Set before SetValue, because the second object's setter may raise
				// PropertyChanged synchronously, and OnSecondObjectPropertyChanged must see this
				// flag in order to return.
				this._accessingFirstProperty[first] = true;
				var value = first.GetValue(this._first);
				second.SetValue(this._second, value);
			}
			finally
			{
				// Cleared in finally, so the flag is not left set after an exception.
				this._accessingFirstProperty[first] = false;
			}
		}

		private void CopySecondToFirstInternalAsync(PropertyInfo first, PropertyInfo second)
		{
			var dispatcher = Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
			if (dispatcher == null)
			{
				this.CopySecondToFirstInternal(first, second);
				return;
			}
			dispatcher.InvokeAsync(() =>
			{
				this.CopySecondToFirstInternal(first, second);
			});
		}

		private void CopySecondToFirstInternal(PropertyInfo first, PropertyInfo second)
		{
			try
			{
				if (this._accessingFirstProperty[first])
				{
					return;
				}

				// Mirrors CopyFirstToSecondInternal: this flag guards against the PropertyChanged
				// that the first object raises during SetValue.
				this._accessingSecondProperty[second] = true;
				var value = second.GetValue(this._second);
				first.SetValue(this._first, value);
			}
			finally
			{
				this._accessingSecondProperty[second] = false;
			}
		}
	}
}
