using Pelvilor.DataModel.MezzanineFloors;
using System.Collections.Generic;

#nullable enable

namespace Pelvilor.CalcController.MezzanineFloors;


/// <summary>
///  Výsledky posouzení.
///  
///  Pokud se v paměti i na disku bude uchovávat objekt s veškerými výsledky (který se zobrzauje i v nabídce), 
///  tak lze dělat posouzení i bez zobrazení a zálohovat.
/// </summary>
public class ConnectionsResults : List<ConnectionResult>, ICheckResults
{
}
