using System;
using System.Reflection;

namespace PrideZa.License.Seat
{
    /// <summary>
    /// The version of the program's own assembly.
    /// </summary>
    public class ProductVersionGetter : IProductVersionGetter
    {
        public ProductMajorVersion GetProductMajorVersion()
        {
            Version version = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0);
            return new ProductMajorVersion(version.Major, version.Minor);
        }
    }
}
