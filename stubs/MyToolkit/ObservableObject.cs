// Stand-in for the MyToolkit package: MyToolkit.Model.ObservableObject, the members the program calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace MyToolkit.Model
{
    /// <summary>Raises PropertyChanged when a property set through Set changes its value.</summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Stores the value and raises PropertyChanged; returns false when it was equal already.</summary>
        public virtual bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            T oldValue = field;
            field = value;
            RaisePropertyChanged(propertyName, oldValue, value);
            return true;
        }

        public bool Set<T>(string propertyName, ref T currentValue, T newValue) => Set(ref currentValue, newValue, propertyName);

        public bool Set<T>(Expression<Func<T>> propertyNameExpression, ref T field, T value) =>
            Set(ref field, value, GetName(propertyNameExpression));

        public void RaisePropertyChanged<T>(Expression<Func<T>> propertyNameExpression)
        {
            RaisePropertyChanged(GetName(propertyNameExpression));
        }

        /// <summary>Tells the bindings that every property may have changed (an empty property name).</summary>
        public void RaiseAllPropertiesChanged()
        {
            RaisePropertyChanged(string.Empty);
        }

        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            RaisePropertyChanged(propertyName, null, null);
        }

        private void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
        {
            OnPropertyChanged(propertyName, oldValue, newValue);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private static string GetName<T>(Expression<Func<T>> propertyNameExpression) =>
            ((MemberExpression)propertyNameExpression.Body).Member.Name;

        /// <summary>Called on each change before PropertyChanged is raised, with the old and new values when Set made it.</summary>
        protected virtual void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
        }
    }
}

namespace MyToolkit.Mvvm
{
    /// <summary>Base of the program's view models.</summary>
    public class ViewModelBase : MyToolkit.Model.ObservableObject
    {
    }
}
