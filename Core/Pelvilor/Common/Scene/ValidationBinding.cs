using System.Windows.Data;

namespace Pelvilor.Common.Scene
{
    /// <summary>A binding of a scene's editable dimension that reports its source's validation errors.</summary>
    public class ValidationBinding : Binding
    {
        public ValidationBinding(string path) : base(path)
        {
            ValidatesOnDataErrors = true;
            NotifyOnValidationError = true;
        }
    }
}
