/*
 * Argument object that the template view model's OnOpen casts its data to; DataType there filters
 * the loaded templates.
 */
using Pelvilor.DataModel;
using System;

namespace Pelvilor.Common.Universal
{
    public class UniversalModulTemplateArgs
    {
        public CountryCode CountryCode { get; set; }

        public Type DataType { get; set; }
    }
}
