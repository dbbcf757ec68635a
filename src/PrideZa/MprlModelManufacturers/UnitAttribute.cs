using System.Linq;
using System;
using CI.Common.UnitConverters;

namespace PrideZa.MprlModelManufacturers;

/// <summary>
/// Specifies unit of a model value that depends on the unit system.
/// </summary>
[AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
public sealed class UnitAttribute : Attribute
{
    /// <summary>
    /// Initializes a new instance of the <seealso cref="UnitAttribute"/>.
    /// </summary>
    /// <param name="quantity">Quantity type. Must implement <see cref="IUnitsDataItem"/></param>
    /// <param name="metricSign">Metric sign of the unit.</param>
    /// <param name="imperialSign">Imperial unit of the unit.</param>
    /// <exception cref="ArgumentException"></exception>
    public UnitAttribute(Type quantity, string metricSign, string imperialSign)
    {
        // Rejects the quantity type before any lookup, so a wrong type fails at attribute
        // construction.
        if (!typeof(IUnitsDataItem).IsAssignableFrom(quantity))
        {
            throw new ArgumentException($"The unit type must implement {nameof(IUnitsDataItem)} interface",
                nameof(quantity));
        }

        // Throws if no registered quantity has exactly this runtime type; derived types do not
        // match.
        var convertedQuantity = UnitDataControler.Instance.UnitsData.Data.First(qty => qty.GetType() == quantity);
        // Picks the unit by sign for the requested system; Single throws when no unit or several
        // units share that sign.
        ConvertFunction = (value, unitSystem) => convertedQuantity.AvailableUnits
            .Single(x => x.Sign == (unitSystem == UnitSystem.Metric ? metricSign : imperialSign)).ConvertBack(value);
    }

    /// <summary>
    /// Metric values pass through unchanged; imperial values are multiplied, e.g. factor 2.5 turns
    /// 4 into 10.
    /// </summary>
    public UnitAttribute(double factor)
    {
        ConvertFunction = (value, unitSystem) => unitSystem == UnitSystem.Metric ? value : value * factor;
    }
    
    /// <summary>
    /// Units convert function
    /// </summary>
    public Func<double, UnitSystem, double> ConvertFunction { get; }
}
