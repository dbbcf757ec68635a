/*
 * Maps the runtime type of a selected model or view-model object to a newly built WPF editor
 * control, so a property panel can show the matching form for cross-sections, steel, concrete,
 * reinforcement, strand, fastener, bolt-grade and welding items and a few view models. A single
 * static table pairs each type with a constructor delegate, and Resolve looks the exact type up
 * and runs that delegate. Several model types share one view; for example the ECEN and SIA steel
 * grades both get MprlSteelMaterialECENView. A type with no entry yields null, which
 * PropertyViewControl turns into an empty panel.
 */
using GALVENO.UI.Common;
using SyneLin.MprlClient.ViewModel;
using SyneLin.MprlEditor.View;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.Fasteners;
using SyneLin.MprlModel.Material.Steel;
using SyneLin.MprlModel.PlateThickness;
using SyneLin.MprlModel.SteelStrands;
using SyneLin.MprlView.CustomViews;
using SyneLin.MprlModel.Material.HeadedStud;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace SyneLin.MprlClient.View
{
    /// <summary>
    /// Holds no instance state: every instance reads the same static table, so any number of
    /// factories resolve identically.
    /// </summary>
    public class MprlPropertyPresenterFactory : IPropertyPresenterFactory
    {
        /// <summary>
        /// Keys are compared by exact Type equality, so a subclass of a listed type resolves to
        /// null unless it has its own entry; MaterialBoltGradeHKG and MaterialBoltGrade are
        /// therefore matched separately and never compete. View-model types such as TreeItemVM and
        /// BoldAssemblyVM sit beside model types, so whatever object the panel passes must be one
        /// of these exact types. The values are delegates rather than controls so each lookup
        /// yields a fresh control and one instance is never shown in two parents. The collection
        /// initializer calls Add, so listing a type twice throws while the class initializes and
        /// makes every later use of the factory fail.
        /// </summary>
        private static readonly Dictionary<Type, Func<Control>> ViewMappings = new Dictionary<Type, Func<Control>>
        {
            { typeof(TreeItemVM), () => new EditNameControl() },
            { typeof(CssAngle), () => new CssAngleView() },
            { typeof(CssCircularBar), () => new ReinforcementBarObjectCustomView() },
            { typeof(CssCircularHollow), () => new CssCircularHollowView() },
            { typeof(CssChannel), () => new CssChannelView() },
            { typeof(CssIProfile), () => new CssISectionView() },
            { typeof(CssRectangularHollow), () => new CssRectangularHollowView() },
            { typeof(CssSquareHollow), () => new CssSquareHollowView() },
            { typeof(CssTSection), () => new CssTSectionView() },
            { typeof(CssWideFlatPlate), () => new CssWideFlatPlateView() },
            { typeof(MprlMaterialSteelECEN), () => new MprlSteelMaterialECENView() },
            { typeof(MprlMaterialSteelSIA), () => new MprlSteelMaterialECENView() },
            { typeof(MprlMaterialSteelASTM), () => new CustomViews.MprlSteelMaterialASTMView() },
            { typeof(MprlMaterialSteelCAN), () => new CustomViews.MprlSteelMaterialASTMView() },
            { typeof(MprlMaterialSteelRUS), () => new CustomViews.MprlSteelMaterialRUSView() },
            { typeof(MprlMaterialSteelAUS), () => new MprlSteelMaterialAUSView() },
            { typeof(MprlMaterialSteelCHN), () => new Client.View.CustomViews.MprlSteelMaterialCHNView() },
            { typeof(MprlMaterialSteelIND), () => new Client.View.CustomViews.MprlSteelMaterialINDView() },
            { typeof(MprlMaterialSteelHKG), () => new MprlSteelMaterialHKGView() },
            { typeof(HeadedStudGrade), () => new CustomViews.MprlHeadedStudGradeMaterialView() },
            {
                typeof(MprlModel.Mat.Concrete.MprlMaterialConcreteECEN),
                () => new MprlConcreteMaterialECENView()
            },
            { typeof(MprlModel.Mat.Concrete.MprlMaterialConcreteACI), () => new MprlConcreteMaterialACIView() },
            { typeof(MprlModel.Mat.Concrete.MprlMaterialConcreteCAN), () => new MprlConcreteMaterialACIView() },
            { typeof(MprlModel.Mat.Concrete.MprlMaterialConcreteRUS), () => new CustomViews.MprlConcreteMaterialRUSView() },
            { typeof(MprlModel.Mat.Concrete.MprlMaterialConcreteCHN), () => new Client.View.CustomViews.MprlConcreteMaterialCHNView() },
            { typeof(MprlModel.Mat.Concrete.MprlMaterialConcreteIND), () => new Client.View.CustomViews.MprlConcreteMaterialINDView() },
            { typeof(MprlModel.Mat.Concrete.MprlMaterialConcreteHKG), () => new MprlConcreteMaterialHKGView() },
            { typeof(MprlModel.Mat.Concrete.MprlMaterialConcreteAUS), () => new MprlConcreteMaterialAUSView() },
            {
                typeof(MprlModel.Material.Reinforcement.MprlMaterialReinforcementECEN),
                () => new MprlReinfMaterialECENView()
            },
            {
                typeof(MprlModel.Material.Reinforcement.MprlMaterialReinforcementSIA),
                () => new CustomViews.MprlReinfMaterialSIAView()
            },
            {
                typeof(MprlModel.Material.Reinforcement.MprlMaterialReinforcementACI),
                () => new CustomViews.MprlReinfMaterialACIView()
            },
            {
                typeof(MprlModel.Material.Reinforcement.MprlMaterialReinforcementAUS),
                () => new CustomViews.MprlReinfMaterialAUSView()
            },
            { typeof(MprlModel.Mat.Concrete.MprlMaterialConcreteSIA), () => new CustomViews.MprlConcreteMaterialSIAView() },
            { typeof(SteelPlateThickness), () => new PlateThicknessObjectCustomView() },
            {
                typeof(MprlSteelStrandsECEN),
                () => new MprlSteelStrandsMaterialECENView()
            },
            { typeof(MprlSteelStrandsSIA), () => new CustomViews.MprlSteelStrandsMaterialSIAView() },
            { typeof(MprlSteelStrandsACI), () => new Client.View.CustomViews.MprlSteelStrandsMaterialACIView() },
            { typeof(MprlMaterialPrestressingAUS), () => new Client.View.CustomViews.MprlPrestressingMaterialAUSView() },
            { typeof(Bolt), () => new CustomViews.MprlFastenerBoltView() },
            { typeof(Nut), () => new CustomViews.MprlFastenerNutView() },
            { typeof(Pin), () => new CustomViews.MprlFastenerPinView() },
            { typeof(Washer), () => new CustomViews.MprlFastenerWasherView() },

            { typeof(MprlModel.Mat.BoltGrade.MaterialBoltGradeHKG), () => new CustomViews.MprlBoltGradeMaterialHKGView() },

            { typeof(MprlModel.Mat.BoltGrade.MaterialBoltGrade), () => new CustomViews.MprlBoltGradeMaterialView() },

            { typeof(BoldAssemblyVM), () => new CustomViews.MprlFastenerBoltAssemblyView() },

            {
                typeof(MprlRelaxationTableEc2VM),
                () => new MprlRelaxationTableEc2Control()
            },

            {
                typeof(MprlModel.Mat.Weld.MprlWeldingMaterial),
                () => new Client.View.CustomViews.MprlWeldingMaterialView()
            },
            {
                typeof(MprlModel.Mat.Weld.MprlWeldingMaterialECEN),
                () => new Client.View.CustomViews.MprlWeldingMaterialECENView()
            },
            {
                typeof(MprlModel.Mat.Weld.MprlWeldingMaterialCHN),
                () => new Client.View.CustomViews.MprlWeldingMaterialCHNView()
            },
            {
                typeof(MprlModel.Mat.Weld.MprlWeldingMaterialHKG),
                () => new Client.View.CustomViews.MprlWeldingMaterialHKGView()
            },
            {
                typeof(MprlModel.Mat.Weld.MprlWeldingMaterialRUS),
                () => new Client.View.CustomViews.MprlWeldingMaterialRusView()
            },
            { typeof(MprlModel.Mat.Weld.MprlWeldingMaterialIS), () => new Client.View.CustomViews.MprlWeldingMaterialISView() },

              { typeof(MprlModel.Mat.Weld.MprlWeldingMaterialAS), () => new Client.View.CustomViews.MprlWeldingMaterialASView() },
            {
                typeof(MprlModel.Mat.Weld.MprlWeldingMaterialAISC),
                () => new Client.View.CustomViews.MprlWeldingMaterialAISCView()
            },

            {
                typeof(MprlModel.Mat.Weld.MprlWeldingMaterialCISC),
                () => new Client.View.CustomViews.MprlWeldingMaterialCISCView()
            },
             {
               typeof(CI.MPRL.MprlModel_v2.Fastener.BoltAssemblyMprlSimple),
               () => new Client.View.CustomViews.Manufacturers.MprlManufacturersGeneralAnchorView()
                 },
            {
                 typeof(CI.MPRL.MprlModel_v2.Material.Other.MaterialBoltGradeSimple),
                 () => new Client.View.CustomViews.Manufacturers.MprlManufacturersGeneralAnchorGradeView()
             },
        };

        /// <summary>
        /// Returns a new control for the given type, or null when the type is not listed; it only
        /// reads the static table and has no other side effects. A null type argument throws from
        /// the dictionary lookup instead of returning null.
        /// </summary>
        public Control Resolve(Type type)
        {
            // TryGetValue avoids the KeyNotFoundException the indexer would raise for an unlisted
            // type.
            if (!ViewMappings.TryGetValue(type, out var result))
            {
                // Null tells the caller to show no editor; there is no fallback view.
                return null;
            }

            // Invoking the delegate builds the control only on demand, so resolving typeof(Bolt)
            // twice gives two separate MprlFastenerBoltView instances.
            return result();
        }
    }
}
