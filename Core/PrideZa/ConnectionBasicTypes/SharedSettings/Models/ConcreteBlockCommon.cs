namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// Concrete block settings every code shares: the friction coefficient between base plate and concrete.
    /// </summary>
    public class ConcreteBlockCommon
    {
        public double FrictionCoefficientConcrete { get; set; } = 0.2;
    }
}
