using System.Collections.Immutable;
using System.Linq;

namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// What is wrong with a property's value: its own errors and those of named checks (the value
    /// preview's, ...). Set gives a new validation and leaves this one as it is.
    /// </summary>
    public sealed class PropertyValidation
    {
        /// <summary>
        /// The name of the check of a value the user is typing, before it is set.
        /// </summary>
        public const string ValuePreview = nameof(ValuePreview);

        public static PropertyValidation Empty { get; } = new PropertyValidation(ImmutableList<string>.Empty, ImmutableDictionary<string, PropertyValidation>.Empty);

        private readonly ImmutableDictionary<string, PropertyValidation> checks;

        private PropertyValidation(ImmutableList<string> errors, ImmutableDictionary<string, PropertyValidation> checks)
        {
            Errors = errors;
            this.checks = checks;
        }

        public static PropertyValidation Error(string message) => new PropertyValidation(ImmutableList.Create(message), ImmutableDictionary<string, PropertyValidation>.Empty);

        public ImmutableList<string> Errors { get; }

        public bool IsValid => Errors.IsEmpty && checks.Values.All(x => x.IsValid);

        public PropertyValidation Set(string check, PropertyValidation validation) => new PropertyValidation(Errors, checks.SetItem(check, validation));

        public override string ToString() => string.Join("; ", Errors.Concat(checks.Values.Select(x => x.ToString())).Where(x => x.Length > 0));
    }
}
