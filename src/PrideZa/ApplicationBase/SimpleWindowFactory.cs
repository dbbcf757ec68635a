/*
 * Creates windows of type T through its parameterless constructor and reports T's full name as the
 * window type.
 */
using System.Windows;

namespace PrideZa.ApplicationBase
{
	public class SimpleWindowFactory<T> : IWindowFactory
        where T : Window, new()
    {
		public string WindowType => typeof(T).FullName;

        public Window CreateWindow()
        {
            return new T();
        }
    }
}
