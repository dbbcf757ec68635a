/*
 * Groups one bay's section results in a list that is null until assigned.
 */
namespace Pelvilor.CalcController
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [KnownType(typeof(FemSectionResults))]
    public class FemBayResults: IFemBayResults
    {
       public IList<IFemSectionResults> Sections { get; set; }
    }
}
