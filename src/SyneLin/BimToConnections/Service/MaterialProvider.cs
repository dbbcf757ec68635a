using System;
using CI.StructModel.Libraries.Material;
using CI.DataModel;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using CI.StructModel.Libraries.Material.American;
using CI.StructModel.Libraries.Material.ECEN;
using ConModeler.Data;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using SyneLin.WsLibCssService.Mat;
using Unity;
using MaterialType = SyneLin.WsLibCssService.MaterialType;

namespace SyneLin.BimToConnections.Service
{
    /// <summary>
    /// Returns the id of a steel material in the project, adding one with default data for the
    /// project's code when the name is missing.
    /// </summary>
    internal class MaterialProvider
    {
        CodeType codeType { get; set; }

        Guid materialGuid { get; set; }
        IMaterialFactory matFactory;
        private readonly ConDataContract project;
        private static IMprlManager Mprl;
        private static IStorage MprlDb;


        /// <summary>
        /// Runs once per AppDomain. A failure here surfaces as TypeInitializationException on first
        /// use, and the type stays unusable afterwards.
        /// </summary>
        static MaterialProvider()
        { 
            try
            {
                // initialize MPRL
                Mprl = SharedAppData.Container
                    .Resolve<IMprlManager>();
                MprlDb = MprlSimpleService.MprlStorage;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
           
        internal MaterialProvider(ConDataContract project)
        {
            this.project = project;
            this.codeType = project.ProjectData.CountryCode;
            // Only AISC360_95 uses the American factory and ASTM steel. Every other code uses
            // ECEN.
            if (project.ProjectData.CountryCode == CodeType.AISC360_95)
            {
                matFactory = new MaterialFactoryAmerican(null, Mprl);
                materialGuid = MaterialItem_GUID.SteelASTM;
            }
            else
            {
                matFactory = new MaterialFactoryECEN(null, Mprl);
                materialGuid = MaterialItem_GUID.SteelECEN;
            }
        }

        /// <summary>
        /// Exact, case-sensitive name match where the first hit wins. Gives -1 when there is no
        /// match.
        /// </summary>
        private bool IsMaterialInProject(string matName, out int materialId)
        {
            foreach (var kvp in project.Material)
            {
                var materialName = kvp.Value.ReadName();
                if (matName.Equals(materialName))
                {
                    materialId = kvp.Key;
                    return true;
                }
            }

            materialId = -1;
            return false;
        }
        /// <summary>
        /// Gets material from already defined list of materials or creates new material
        /// </summary>
        /// <param name="matName">B2C METARIAL USER TABLE NAME</param>
        internal int GetSteelMaterial(string matName)
        {
            if (IsMaterialInProject(matName, out var materialId))
            {
                return materialId;
            }

            // One more than the highest existing material id, so ids 1, 2 and 5 give id 6. This id
            // is free even when existing ids are not contiguous.
            int id = 1;
            foreach (var kvp in project.Material)
            {
                if (kvp.Key >= id)
                {
                    id = kvp.Key + 1;
                }
            }
            MaterialType mt = MaterialType.Steel;

            var data_dti_bm = MaterialMprlData.DefaultMaterial(codeType, mt);
            data_dti_bm.Name = matName;
            data_dti_bm.Id = id;
            var dti_bm = new MaterialData();
            dti_bm.IdMprl = data_dti_bm;
            IMaterialItem matItem = MaterialItemFactory.Create(data_dti_bm, materialGuid);
            // Init data must exist before the steel properties update it, and it is written into
            // the material data only after that update.
            LibItemData initData = matItem.Define().InitData;
            var steelMaterial = matFactory.CreateMatSteel(matName) as IMatSteel;
            matItem.UpdateFromSM(initData, steelMaterial);
            dti_bm.WriteData(initData);
            project.Material.Add(id, dti_bm);
            return id;
        }

        /// <summary>
        /// Gives the material the values of the library's material of its name for the code: the
        /// moduli and Poisson's ratio, and a steel's yield and ultimate strengths. False when the
        /// library holds no material of that name.
        /// </summary>
        internal static bool TryRewriteMaterialFromDB(SyneLin.MprlManager.MprlManager mprlDb, IMaterial material, CI.CountryCode countryCode)
        {
            var filter = new MprlFilter { ContainerType = TableContainerType.Material, CountryCodeFilter = countryCode };
            if (!(mprlDb.GetMprlElement(material.Name, Guid.Empty, filter) is SyneLin.MprlModel.Material.MprlMaterialBase dbMaterial))
            {
                return false;
            }

            if (material is IMatSteel steel)
            {
                steel.E = dbMaterial.E;
                steel.G = dbMaterial.G;
                steel.Poisson = dbMaterial.Poisson;
                steel.fy = (double?)dbMaterial.GetType().GetProperty("fy")?.GetValue(dbMaterial) ?? steel.fy;
                steel.fu = (double?)dbMaterial.GetType().GetProperty("fu")?.GetValue(dbMaterial) ?? steel.fu;
            }

            return true;
        }

        /// <summary>
        /// Gives the steel the open model's values of its steel. False, and the steel kept, when the
        /// names differ.
        /// </summary>
        internal static bool TryRewriteMaterial(IMatSteel steel, SyneLin.OpenModel.Material.MatSteel openModelSteel)
        {
            if (steel.Name != openModelSteel.Name)
            {
                return false;
            }

            steel.E = openModelSteel.E;
            steel.G = openModelSteel.G;
            steel.Poisson = openModelSteel.Poisson;
            steel.fy = openModelSteel.Fy;
            steel.fu = openModelSteel.Fu;
            return true;
        }
    }
}
