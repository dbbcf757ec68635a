/*
 * Turns stored bolt assembly records, keyed by integer, into structural-model bolt assemblies.
 * Only records that carry Data3 yield an assembly, and every other record maps to null. Each
 * assembly is built from Data2, registered through a lookup resolved from Data1 using the map's
 * own container, and then stamped with the record key and record Id.
 */
using CI.StructModel.Libraries.Helpers;
using System;
using System.Collections.Generic;
using SyneLin.Common;
using CI.StructModel.Libraries.Material;
using Unity;

namespace SyneLin.WsLibCssService.LibraryEntities
{
    internal class BoltAssemblyMap : LibEntityMapBase<int, BoltAssemblyData, int, CI.StructModel.Libraries.Material.IBoltAssembly>
    {
        PrideZa.Diagnostics.IIdeaLogger ideaLogger;
        /// <summary>
        /// Only the constructor that receives wsData registers a UnitsProvider here. With the other
        /// constructor this container stays empty.
        /// </summary>
        IUnityContainer myContainer = new UnityContainer();
        public BoltAssemblyMap(IWsLibEntityRepository repository, IDictionary<int, BoltAssemblyData> wsData) : base(repository, wsData)
        {
            ideaLogger = PrideZa.Diagnostics.IdeaLogger.GetLogger("WsLibCssService.Lib.BoltAssemblyMap");
            myContainer.RegisterInstance<IUnitsProvider>(new UnitsProvider());
        }

        public BoltAssemblyMap(IWsLibEntityRepository repository) : base(repository)
        {
            ideaLogger = PrideZa.Diagnostics.IdeaLogger.GetLogger("WsLibCssService.Lib.BoltAssemblyMap");
        }

        /// <summary>
        /// Returns null when the record is null or has no Data3.
        /// </summary>
        protected override CI.StructModel.Libraries.Material.IBoltAssembly CreateSmFromWs(KeyValuePair<int, BoltAssemblyData> pair)
        {
            var basicBoltAssemblyData = pair.Value;
            if (basicBoltAssemblyData != null)
            {
                if (basicBoltAssemblyData.Data3 != null)
                {
                    ideaLogger.Info($"BoltAssemblyData {pair.Key} has Data3.Will be ignored.Bolt - {basicBoltAssemblyData.Data1}");
                    var boltAssemblyMature = MaterialHelper.FindBoltAssemblyMature(new StructModelContainer(myContainer), basicBoltAssemblyData.Data1);
                    var assembl = new CI.StructModel.Libraries.Material.BoltAssembly();
                    assembl.Diameter = basicBoltAssemblyData.Data2.Diameter;
                    // An invalid UUID is stored as Guid.Empty.
                    assembl.MatUUID = basicBoltAssemblyData.Data2.IsUuidCorrect ? basicBoltAssemblyData.Data2.Uuid : Guid.Empty;
                    assembl.Name = basicBoltAssemblyData.Data2.Name.GetNameWithPrefix();

                    // Data3 and the repository's SSNBoltGrips are handed to AddBolt before ID and
                    // BoltAssemblyMatId are set.
                    boltAssemblyMature.AddBolt(assembl, basicBoltAssemblyData.Data3, Repository.SSNBoltGrips);
                    assembl.ID = pair.Key;
                    assembl.BoltAssemblyMatId = basicBoltAssemblyData.Id;
                    return assembl;
                }
            }
            return null;
        }
    }
}
