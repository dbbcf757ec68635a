/*
 * Registers, per model type, the routines this factory uses in three roles: a creator, a
 * conversion and a data check. Each table is a readonly per-instance dictionary keyed by exact
 * Type and filled by a collection initializer. A repeated key would make Add throw
 * ArgumentException when the factory is constructed. Because field initializers cannot reference
 * the instance, every registered method group here must be static. Several types, such as
 * Element1D, SubStructure, ConnectionPoint, CrossSectionParameter and all the listed materials,
 * sit in both the creator and the conversion tables, each with its own routine.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using System;
using System.Collections.Generic;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        /// <summary>
        /// Creator table: all eight steel standards share CreatorSteelMaterial, and all seven
        /// concrete standards share CreatorConcreteMaterial. The material family, not the national
        /// variant, picks the routine, so a newly supported steel or concrete type needs only one
        /// more entry here. Keys match by Type identity, so a subclass of a listed type has no
        /// entry unless it is registered itself. CrossSectionGeneralColdFormed is paired with a
        /// Convert-named method in this creator table.
        /// </summary>
        readonly IDictionary<Type, UserCreatorFunc> userCreators = new Dictionary<Type, UserCreatorFunc>()
        {
            { typeof(Point2D), CreatorPoint },
            { typeof(Vector2D), CreatorVector }, 
            { typeof(Element1D), CreatorElement1D },
            { typeof(SubStructure), CreatorSubStructure },
            { typeof(ConnectionPoint), CreatorConnectionPoint },
            { typeof(CrossSectionParameter), CreatorCrossSection },
            { typeof(CrossSectionGeneralColdFormed), ConvertCrossSectionGeneralColdFormed},
            { typeof(MatSteelEc2), CreatorSteelMaterial },
            { typeof(MatSteelAISC),  CreatorSteelMaterial },
            { typeof(MatSteelAUS),  CreatorSteelMaterial },
            { typeof(MatSteelCHN), CreatorSteelMaterial },
            { typeof(MatSteelCISC), CreatorSteelMaterial },
            { typeof(MatSteelRUS), CreatorSteelMaterial },
            { typeof(MatSteelIND), CreatorSteelMaterial },
            { typeof(MatSteelHKG), CreatorSteelMaterial },

            
            { typeof(MatConcreteEc2), CreatorConcreteMaterial},
            { typeof(MatConcreteACI), CreatorConcreteMaterial},
            { typeof(MatConcreteAUS), CreatorConcreteMaterial},
            { typeof(MatConcreteSIA), CreatorConcreteMaterial},
            { typeof(MatConcreteRUS), CreatorConcreteMaterial},
            { typeof(MatConcreteIND), CreatorConcreteMaterial},
            { typeof(MatConcreteHKG), CreatorConcreteMaterial},

            { typeof(MatReinforcementACI), CreatorReinforcementMaterial },
            { typeof(MatReinforcementEc2), CreatorReinforcementMaterial },
        };

        /// <summary>
        /// Conversion table: covers geometry segments, loads, cross-sections, materials, design
        /// data and rebar. The three line-load subclasses and LoadOnLine each map to a separate
        /// routine. The material rows mirror the creator table: eight steel types go to
        /// ConvertSteelMaterial, seven concrete types to ConvertConcreteMaterial and two
        /// reinforcement types to ConvertReinforcementMaterial.
        /// </summary>
        readonly IDictionary<Type, UserConversionFunc> userConversions = new Dictionary<Type, UserConversionFunc>()
        {
            { typeof(PolyLine3D), ConvertPolyline3D },
            { typeof(CrossSectionComponent), ConvertCrossSectionComponent },
            { typeof(CrossSectionParameter), ConvertCrossSectionParameter },
            { typeof(ReinforcedCrossSection), ConvertReinforcedCrossSection },
            { typeof(PolyLine2D), ConvertPolyline2D },
            { typeof(Polygon2D), ConvertPolygon2D },
            { typeof(LineSegment2D), ConvertLineSegment2D },
            { typeof(ArcSegment2D), ConvertArcSegment2D },
            { typeof(Element1D), ConvertElement1D },
            { typeof(Member1D), ConvertMember1D },
            { typeof(PointOnLine3D), ConvertPointOnLine3D },
            { typeof(PointLoadOnLine), ConvertPointLoadOnLine },
            { typeof(StrainLoadOnLine), ConvertStrainLoadOnLine },
            { typeof(LoadOnLine), ConvertLoadOnLine },
            { typeof(TemperatureLoadOnLine), ConvertTemperatureLoadOnLine },
            { typeof(TemperatureCurve2D), ConvertTemperatureCurve2D },
            { typeof(MatSteelEc2), ConvertSteelMaterial },
            { typeof(MatSteelAISC),  ConvertSteelMaterial },
            { typeof(MatSteelAUS),  ConvertSteelMaterial },
            { typeof(MatSteelCHN), ConvertSteelMaterial },
            { typeof(MatSteelCISC), ConvertSteelMaterial },
            { typeof(MatSteelRUS), ConvertSteelMaterial },
            { typeof(MatSteelHKG), ConvertSteelMaterial },
            { typeof(MatSteelIND), ConvertSteelMaterial },

            { typeof(MatConcreteEc2), ConvertConcreteMaterial},
            { typeof(MatConcreteACI), ConvertConcreteMaterial},
            { typeof(MatConcreteAUS), ConvertConcreteMaterial},
            { typeof(MatConcreteSIA), ConvertConcreteMaterial}, 
            { typeof(MatConcreteRUS), ConvertConcreteMaterial}, 
            { typeof(MatConcreteIND), ConvertConcreteMaterial}, 
            { typeof(MatConcreteHKG), ConvertConcreteMaterial},

            { typeof(MatReinforcementACI), ConvertReinforcementMaterial },
            { typeof(MatReinforcementEc2), ConvertReinforcementMaterial },
            { typeof(CombiInputEC), ConvertCombiInputEC },
            { typeof(CrossSectionThermalAttribute), ConvertCssThermalAttribute},
            { typeof(InitialImperfectionOfPoint), ConvertInitialImperfectionOfPoint},
            { typeof(CrossSectionCreepCoefficientAttribute), ConvertCssCreepAttribute},
            { typeof(ConnectionPoint), ConvertConnectionPoint },
            { typeof(ProjectData), ConvertProjectData },
            { typeof(SubStructure), ConvertSubStructure },
            { typeof(DesignMember), ConvertDesignMember },
            { typeof(StandardCheckSection), ConvertConcreteStandardCheckSection },
            { typeof(StagedCheckSection), ConvertConcreteStagedCheckSection },
            { typeof(ConcreteMemberDataEc2), ConvertConcreteMemberDataEc2 },
            { typeof(RebarShape), ConvertRebarShape },
            { typeof(RebarGeneral), ConvertRebarGeneral },
            { typeof(RebarSingle), ConvertRebarSingle },
            { typeof(RebarStirrups), ConvertRebarStirrups },
        };

        /// <summary>
        /// Check table: holds only four types, the Ec2 concrete, reinforcement and steel materials
        /// plus TemperatureLoadOnLine. No other type, including the other national material
        /// variants, has a check entry.
        /// </summary>
        readonly IDictionary<Type, CheckDataFunc> checkData = new Dictionary<Type, CheckDataFunc>()
        {
            { typeof(MatConcreteEc2), CheckDataMatConcreteEc2},
            { typeof(MatReinforcementEc2), CheckDataMatReinforcementEc2},
            { typeof(MatSteelEc2), CheckDataMatSteelEc2 },
            { typeof(TemperatureLoadOnLine), CheckDataTemperatureLoadOnLine }
        };
    }
}
