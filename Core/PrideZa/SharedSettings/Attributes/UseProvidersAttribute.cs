using System;

namespace PrideZa.SharedSettings.Attributes
{
    /// <summary>
    /// The providers, in order, of the settings accessor a constructor parameter takes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class UseProvidersAttribute : Attribute
    {
        public UseProvidersAttribute(params Type[] providers)
        {
            Providers = providers;
        }

        public Type[] Providers { get; }
    }
}
