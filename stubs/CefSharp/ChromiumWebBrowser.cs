// Stand-in for CefSharp.Wpf (the Chromium browser control for WPF): a plain control that keeps the
// address it is told to load. No page is rendered, printed or turned into a PDF here.
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public interface IWpfWebBrowser : IWebBrowser
    {
        void Load(string url);

        void Print();

        Task<bool> PrintToPdfAsync(string path, PdfPrintSettings settings);
    }

    public class ChromiumWebBrowser : ContentControl, IWpfWebBrowser
    {
        public static readonly DependencyProperty AddressProperty = DependencyProperty.Register(
            nameof(Address), typeof(string), typeof(ChromiumWebBrowser), new PropertyMetadata(null));

        public string Address
        {
            get => (string)GetValue(AddressProperty);
            set => SetValue(AddressProperty, value);
        }

        public void Load(string url)
        {
            Address = url;
        }

        public void Print()
        {
        }

        /// <summary>Answers false: without a browser engine no PDF is made.</summary>
        public Task<bool> PrintToPdfAsync(string path, PdfPrintSettings settings)
        {
            return Task.FromResult(false);
        }
    }
}
