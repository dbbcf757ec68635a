using System.ComponentModel.DataAnnotations;

namespace PrideZa.ConDesignProposer.Common
{
    //or UI within "Related Member data: Structural Member Types" there are currently acapabilities of selecting one member,
    //or creating a compound section formed by several members (e.g. 3 members where one is double space and other two have halved width so together they work with teh main member as a whole)
    public enum IntegralityType
    {
        /// <summary>
        /// One is zero and therefore the default.
        /// </summary>
        One = 0,
        Compound = 1
    }
}
