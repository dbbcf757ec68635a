using PrideZa.ConnectionBasicTypes;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// What every check result of a connection item holds (a bolt, weld, plate, concrete block ...):
    /// its item, load case, largest unity check and status. The report's tables read the results'
    /// properties by name.
    /// </summary>
    public class BaseCheckResData : IBaseCheckResData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool CheckStatus { get; set; }

        public bool LimitCheckStatus { get; set; }

        public int LoadCaseId { get; set; }

        public string LoadCase { get; set; }

        public double MaxUnityCheck { get; set; }

        public string Form { get; set; }

        /// <summary>
        /// The item's temperature in a fire-resistance check.
        /// </summary>
        public double FireTemperature { get; set; }

        /// <summary>
        /// Whether the item's detailing rules are met.
        /// </summary>
        public bool Detailing { get; set; } = true;
    }
}
