/*
 * Collects bay results in one list made at construction; Add appends to the list DataBay returns.
 */
namespace Pelvilor.CalcController
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [KnownType(typeof(FemBayResults))]
    public class FemBaysResults: IFemBaysResults
    {
        /// <summary>
        /// Readonly, so DataBay is never null.
        /// </summary>
        private readonly IList<IFemBayResults> _dataBay = new List<IFemBayResults>();

        public IList<IFemBayResults> DataBay => this._dataBay;

        public void Add(IFemBayResults item) => this._dataBay.Add(item);
    }
}
