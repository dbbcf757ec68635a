/*
 * A data-contract record of one dangerous load combination: its coefficient row, id, load
 * situation, combination type and index, plus a description object. Create builds a placeholder
 * entry for a given combination index and load situation. Its coefficients are taken from
 * CombiProvider.EmptyCombinations.
 */
using CI.StructModel.Loading;
using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel.Purlins;


namespace Pelvilor.CalcController
{
    [System.Runtime.Serialization.DataContract()]
    public class DangerousCombination : IDangerousCombination
    {
        #region Constructors

        public DangerousCombination()
        { }

        #endregion Constructors

        #region Properties

        [System.Runtime.Serialization.DataMember()]
        public float[] Coeffs { get; set; }

        /// <summary>
        /// Left out of the data contract, so after deserialization this is null. Only the other
        /// members survive a round trip.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember()]
        public CombiDescription CombiDescr { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public int Id { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public LoadSituationType LoadSituation { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public int IndexOfCombinationCritical { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public CombinationType CombinationType { get; set; }

        #endregion Properties

        /// <summary>
        /// Builds a placeholder entry with an empty description. Id stays 0 and Coeffs is the zero row.
        /// </summary>
        internal static DangerousCombination Create(int combiIndex, LoadSituationType loadSituation)
        {
            DangerousCombination dangCombi = new DangerousCombination();
            dangCombi.CombiDescr = new CombiDescription(0); // Empty description
            dangCombi.IndexOfCombinationCritical = combiIndex;
            dangCombi.LoadSituation = loadSituation;
            // The row is assigned from CombiProvider.EmptyCombinations, not built here, so its
            // length follows that provider.
            dangCombi.Coeffs = CombiProvider.EmptyCombinations[0];
            return dangCombi;
        }
    }
}
