/*
 * Holds one project item of the Universal product, where the Info.Module name selects one of four
 * data shapes: Trimmer (UniversalData), StiffeningMember, Facade and Column. ResolveModule turns
 * that name into a Modules value, and CalculationSettings, GetDataType and OnDeserialized each
 * switch on it. OnDeserialized upgrades data read from older files. For each module it first fills
 * in missing lists and settings, then applies steps guarded by the stored Version in ascending
 * order. An old file therefore passes through every later step before Version is stamped with that
 * module's current number. StiffeningMember data passes through unchanged.
 */
using System;
using System.Collections.Generic;
using Pelvilor.CalcController.Combinations;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.Universal
{
    /// <summary>
    /// The item's Data object must match the type that GetDataType reports for Info.Module; each
    /// switch below casts Data to that type.
    /// </summary>
    public class UniversalProjectItem : ProjectItemBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UniversalProjectItem(string module)
        {
            // Info is created here with the module name as given, and every later switch reads it
            // back through ResolveModule. A name that is not a Modules member is accepted at this
            // point and only fails when one of those methods runs.
            Info = new ProjectInfo() { Product = ProductCategory.Universal, Module = module };
        }

        public Modules Module
        {
            get
            {
                // Enum.Parse throws ArgumentException on an unknown name, whereas ResolveModule
                // throws NotSupportedException for the same input.
                return (Modules)Enum.Parse(typeof(Modules), Info.Module);
            }
            set
            {
                // The enum name is stored, so the value round-trips through Enum.Parse and
                // ResolveModule.
                Info.Module = value.ToString();
            }
        }

        #region Overrides of ProjectItemBase

        /// <summary>
        /// Returns the settings object held inside the module's data. The cast throws
        /// InvalidCastException if Data is not the type GetDataType names for the module. Any
        /// Modules value outside the four listed cases throws NotSupportedException.
        /// </summary>
        public override object CalculationSettings()
        {
            if (Info == null)
                throw new NotSupportedException();
            switch (ResolveModule(Info.Module))
            {
                case Modules.Trimmer:
                    return ((UniversalData)Data).CalculationSettings;
                case Modules.StiffeningMember:
                    return ((StiffeningMemberData)Data).CalculationSettings;
                case Modules.Facade:
                    return ((FacadeData)Data).CalculationSettings;
                case Modules.Column:
                    return ((ColumnData)Data).CalculationSettings;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The base step runs first, then the module-specific upgrade. Each branch reads Data
        /// through "as", so data of the wrong type becomes null and fails at its first member
        /// access.
        /// </summary>
        public override void OnDeserialized()
        {
            base.OnDeserialized();
            switch (ResolveModule(Info.Module))
            {
                case Modules.Trimmer:
                    var data = Data as UniversalData;
                    // Only a null list is rebuilt from the geometry by the helper; an existing
                    // list is kept as it is, even when it is empty.
                    if (data.LoadAreas == null)
                    {
                        data.LoadAreas = new List<LoadArea>();
                        UniversalDataHelper.GenerateLoadAreas(data);
                    }
                    if (data.Connections == null)
                    {
                        data.Connections = new List<Pelvilor.DataModel.Universal.Connection>();
                        UniversalDataHelper.GenerateConnections(data);
                    }
                    if (data.PointForces == null)
                    {
                        data.PointForces = new List<PointForce>(); 
                    }
                    // Geometry.Members is read without a null check, so this step needs the
                    // geometry to be present.
                    foreach (var memberData in data.Geometry.Members)
                    {
                        if (memberData.Struts == null)
                            memberData.Struts = new List<StrutsData>();
                    }
                    // Roof and Floor get the same three profile types, and Wall gets R and Sigma.
                    // A system other than these three leaves ProfileTypes null.
                    if (data.ProfileTypes == null)
                    {
                        if (data.UniversalDataSystem == UniversalDataSystem.Roof)
                            data.ProfileTypes = new List<ProfileType>() { ProfileType.C, ProfileType.Z, ProfileType.Sigma };
                        if (data.UniversalDataSystem == UniversalDataSystem.Floor)
                            data.ProfileTypes =new List<ProfileType>() { ProfileType.C, ProfileType.Z, ProfileType.Sigma };
                        if (data.UniversalDataSystem == UniversalDataSystem.Wall)
                            data.ProfileTypes =new List<ProfileType>() { ProfileType.R, ProfileType.Sigma };
                    }
                    if (data.UM_Scene2DSettings == null)
                    {
                        data.UM_Scene2DSettings = new UM_Scene2DSettings();
                    }

                    if (data.Version == 0)
                    {
                        //V dřívější verzi byl zakázán přepočet kombinací pro podlahová zatížení a chyběly tam certain zatěžovací stavy.
                        //Pro starší projekty zajistíme přepsání geometrie pro tyto zatěžovací stavy.
                        data.IsLoadForces = true;
                    }

                    // The country's combination settings are updated first, then the load cases
                    // are built for the matching structure. As with ProfileTypes, an unlisted
                    // system leaves the value null.
                    if (data.CombinationsAndLoadCases == null)
                    {
                        CombinationGenerator.UpdateCombinationSettings(data.CountryCode);
                        if (data.UniversalDataSystem == UniversalDataSystem.Roof)
                            data.CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Roof);
                        if (data.UniversalDataSystem == UniversalDataSystem.Floor)
                            data.CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Floor);
                        if (data.UniversalDataSystem == UniversalDataSystem.Wall)
                            data.CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Wall);
                    }

                    // Every member's limit is overwritten with the single value from data.Other,
                    // whatever the member held before.
                    if (data.Version <= 1)
                    {
                        for (int i = 0; i < data.Geometry.Members.Count; i++)
                        {
                            data.Geometry.Members[i].DeflectionLimit2 = data.Other.DeflectionLimit2;
                        }
                    }

                    // Must run before the version 2 step below, which overwrites the load cases of
                    // the Floor system on its own terms; Floor is skipped here for that
                    // reason.
                    if (data.Version <= 1)
                    {
                        if (data.UniversalDataSystem != UniversalDataSystem.Floor)
                        {
                            // Only E entries are remapped here. For TypeOfLoadCase02, a GB Roof
                            // project gets WFromServiceabilityDaughter, while a US Roof project
                            // and a GB Wall project both get WFromServiceability.
                            for (int i = 0; i < data.PointForces.Count; i++)
                            {
                                var pointForce = data.PointForces[i];

                                if (pointForce.TypeOfLoadCase01 == TypeOfUILoadCase.E)
                                {
                                    pointForce.TypeOfLoadCase01 = TypeOfUILoadCase.WFromSurface;
                                }

                                if (pointForce.TypeOfLoadCase02 == TypeOfUILoadCase.E)
                                {
                                    // The US_Imperial check comes first, so a US_Imperial project
                                    // using the Roof system still gets WFromServiceability.
                                    if (data.CountryCode == CountryCode.US)
                                        pointForce.TypeOfLoadCase02 = TypeOfUILoadCase.WFromServiceability;
                                    else if (data.UniversalDataSystem == UniversalDataSystem.Roof)
                                        pointForce.TypeOfLoadCase02 = TypeOfUILoadCase.WFromServiceabilityDaughter;
                                    else
                                        pointForce.TypeOfLoadCase02 = TypeOfUILoadCase.WFromServiceability;
                                }
                            }

                        }
                    }


                    if (data.Version <= 2)
                    {
                        // For Floor, both load-case types are overwritten whatever their previous
                        // values, not only E entries.
                        if (data.UniversalDataSystem == UniversalDataSystem.Floor)//Podlahové profily
                        {
                            for (int i = 0; i < data.PointForces.Count; i++)
                            {
                                var pointForce = data.PointForces[i];
                                pointForce.TypeOfLoadCase01 = TypeOfUILoadCase.Wfloor;
                                pointForce.TypeOfLoadCase02 = TypeOfUILoadCase.Efloor;
                                // Indexes are 1-based in list order, so three forces get 1, 2 and
                                // 3. The other systems are renumbered the same way below.
                                pointForce.Index = i + 1;
                            }
                        }
                        else//Zbytek profilů 
                        {
                            for (int i = 0; i < data.PointForces.Count; i++)
                            {
                                data.PointForces[i].Index = i + 1;
                            }
                        }
                    }

                    if (data.Version <= 3)
                    {
                        for (int i = 0; i < data.Geometry.Members.Count; i++)
                        {
                            var memberData = data.Geometry.Members[i];
                            // Only the C_by_sheeting case sets Distorsion; all other members keep
                            // their current Distorsion value.
                            if (memberData.PurlinStability == StabilityRestriction.C_by_sheeting)
                                memberData.Distorsion = true;
                        }
                    }

                    if (data.Version <= 4)
                    {
                        // Default is used only when the settings are missing. The assignments that
                        // follow then overwrite those fields in both cases.
                        if (data.CalculationSettings == null)
                            data.CalculationSettings = CalculationSettingsUniversalModel.Default;

                        data.CalculationSettings.StiffForDefl = StiffnessesType.Full;

                        data.CalculationSettings.CheckedConditions = CheckedCond.All;

                        // Comparing_Lcr_L and AlphaZg are set to fixed values for every system.
                        data.CalculationSettings.Comparing_Lcr_L = 0.75;

                        data.CalculationSettings.AlphaZg = 1.0;

                        // Wall overrides the Full set above, so this must stay after that
                        // assignment.
                        if (data.UniversalDataSystem == UniversalDataSystem.Wall)
                        {
                            data.CalculationSettings.StiffForDefl = StiffnessesType.Effective;
                        }
                    }

                    // This check ignores Version and runs on every load. US, IE and GB projects
                    // keep a freshly constructed SnowLoad without provider defaults.
                    if (data.Load.SnowData == null)
                    {
                        SnowRegionProvider provider = new SnowRegionProvider(data.CountryCode);
                        data.Load.SnowData = new SnowLoad();
                        if (data.CountryCode != CountryCode.US && data.CountryCode != CountryCode.IE && data.CountryCode != CountryCode.GB)
                            provider.SetDefault(data.Load.SnowData);
                    }

                    // Stamped unconditionally after all the steps, so the next load of this item
                    // skips every guarded step above.
                    data.Version = 5;

                    break;
                case Modules.Facade:
                    var data2 = Data as FacadeData;
                    // Files without connections get three defaults: J1 and J2 of type J, and J3 of
                    // type M.
                    if (data2.ConnectionData == null)
                    {
                        data2.ConnectionData = new List<ConnectionData>()
                        {
                            new ConnectionData(){TypeOfConnection = TypeOfFacadeConnection.J, Name = "J1"},
                            new ConnectionData(){TypeOfConnection = TypeOfFacadeConnection.J, Name = "J2"},
                            new ConnectionData(){TypeOfConnection = TypeOfFacadeConnection.M, Name = "J3"},
                        };
                    }
                    else//Přepsat existující názvy - kvůli A68
                    {
                        // The index counts every entry, named or not. For example, names "C1",
                        // null and "C3" become "J1", "J2" and "J3". Replace changes every 'C' in a
                        // name, so "CC2" becomes "JJ2".
                        int index = 1;
                        foreach (var connectionData in data2.ConnectionData)
                        {
                            if (connectionData.Name == null)
                            {
                                connectionData.Name = "J" + index;
                            }
                            else
                            {
                                connectionData.Name = connectionData.Name.Replace('C', 'J');
                            }
                            index++;
                        }
                    }

                    // This runs on every load regardless of Version. A reduction equal to 0.0, as
                    // judged by IsEqualD, is replaced with 1.0.
                    if (data2.CalculationSettings != null && MemberDataHelper.IsEqualD(data2.CalculationSettings.MedConnectionkReduction, 0.0))
                    {
                        data2.CalculationSettings.MedConnectionkReduction = 1.0;
                    }

                    if (data2.Version == 0)
                    {
                        //V dřívější verzi byl zakázán přepočet kombinací pro podlahová zatížení a chyběly tam certain zatěžovací stavy.
                        //Pro starší projekty zajistíme přepsání geometrie pro tyto zatěžovací stavy.
                        data2.IsLoadForces = true;
                    }

                    if (data2.CombinationsAndLoadCases == null)
                    {
                        CombinationGenerator.UpdateCombinationSettings(data2.CountryCode);
                        // Facade always uses the Wall combination structure.
                        data2.CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(data2.CountryCode, CombinationStructure.Wall);
                    }

                    if (data2.Version < 2)
                    {
                        // LoadForces is iterated without a null check. E entries become the floor
                        // load cases, and other entries keep their types.
                        foreach (var loadForce in data2.LoadForces)
                        {
                            if (loadForce.TypeOfLoadCase01 == TypeOfUILoadCase.E)
                            {
                                loadForce.TypeOfLoadCase01 = TypeOfUILoadCase.Wfloor;
                            }
                            if (loadForce.TypeOfLoadCase02 == TypeOfUILoadCase.E)
                            {
                                loadForce.TypeOfLoadCase02 = TypeOfUILoadCase.Efloor;
                            }
                        }
                        {
                            // Forces are renumbered from 1 in list order, after the remapping loop
                            // above.
                            int index = 0;
                            foreach (var loadForce in data2.LoadForces)
                            {
                                index++;
                                loadForce.Index = index;
                            }
                        }
                    }

                    // Unlike Trimmer, CalculationSettings is not created here; a file saved without
                    // it gets the defaults in the view model.
                    if (data2.Version <= 2 && data2.CalculationSettings != null)
                    {
                        // Distorsion and AlphaZg are set only for UnbracedFromTop, while
                        // CheckedConditions is set to All for every flange type.
                        if (data2.FlangeType == FlangeType.UnbracedFromTop)
                        {
                            data2.CalculationSettings.Distorsion = true;
                            data2.CalculationSettings.AlphaZg = 1.0;
                        }
                        data2.CalculationSettings.CheckedConditions = CheckedCond.All;

                    }

                    // After this stamp the guarded Facade steps are skipped on the next load.
                    data2.Version = 3;
                    break;
                case Modules.Column:
                    var data3 = Data as ColumnData;
                    if (data3.PositionsOfRestraint == null)
                    {
                        data3.PositionsOfRestraint = new List<RestraintPosition>();

                        // The bay is split into NumberRestraintItem + 1 equal segments. For
                        // example, BayLength 6 with 2 restraint items gives three positions, each
                        // with DistanceToPrevious 2.
                        double generatedDistance = data3.BayLength / (data3.NumberRestraintItem + 1);
                        for (int i = 0; i < data3.NumberRestraintItem + 1; i++)
                        {
                            data3.PositionsOfRestraint.Add(new RestraintPosition() { DistanceToPrevious = generatedDistance });
                        }
                    }

                    if (data3.Version == 0)
                    {
                        //V dřívější verzi byl zakázán přepočet kombinací pro podlahová zatížení a chyběly tam certain zatěžovací stavy.
                        //Pro starší projekty zajistíme přepsání geometrie pro tyto zatěžovací stavy.
                        data3.IsLoadForces = true;
                    }

                    if (data3.CombinationsAndLoadCases == null)
                    {
                        // Unlike the Trimmer and Facade branches, UpdateCombinationSettings is not
                        // called before the load cases are built.
                        data3.CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(data3.CountryCode, CombinationStructure.Wall);
                    }

                    if (data3.Version < 2)
                    {
                        // Every ULS, SLS and accidental combination is switched on, including
                        // combinations created just above for a file that had none.
                        foreach (var combination in data3.CombinationsAndLoadCases.CombinationsULS.Combinations)
                        {
                            combination.IsCombinationUsed = true;
                        }
                        foreach (var combination in data3.CombinationsAndLoadCases.CombinationsSLS.Combinations)
                        {
                            combination.IsCombinationUsed = true;
                        }
                        foreach (var combination in data3.CombinationsAndLoadCases.CombinationsAccidental.Combinations)
                        {
                            combination.IsCombinationUsed = true;
                        }
                    }

                    if (data3.Version < 3)
                    {
                        int index = 0;
                        // Remapping and 1-based renumbering happen in one pass here, unlike the
                        // two passes in the Facade branch.
                        foreach (var loadForce in data3.LoadForces)
                        {
                            if (loadForce.TypeOfLoadCase01 == TypeOfUILoadCase.E)
                            {
                                loadForce.TypeOfLoadCase01 = TypeOfUILoadCase.Wfloor;
                            }
                            if (loadForce.TypeOfLoadCase02 == TypeOfUILoadCase.E)
                            {
                                loadForce.TypeOfLoadCase02 = TypeOfUILoadCase.Efloor;
                            }
                            index++;
                            loadForce.Index = index;
                        }
                    }

                    if (data3.Version <= 3)
                    {
                        // Distorsion and AlphaZg are set only for UnbracedFromTop;
                        // CheckedConditions is set to All for every flange type.
                        if (data3.FlangeType == FlangeType.UnbracedFromTop)
                        {
                            data3.CalculationSettings.Distorsion = true;
                            data3.CalculationSettings.AlphaZg = 1.0;
                        }
                        data3.CalculationSettings.CheckedConditions = CheckedCond.All;

                    }

                    // After this stamp the guarded Column steps are skipped on the next load.
                    data3.Version = 4;
                    break;
                case Modules.StiffeningMember:
                    // StiffeningMember has no upgrade steps, and its Version is left as read.
                    break;
            }
        }

        public override object CalculationSettingsDefault()
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Enum.TryParse is case-sensitive and returns false on null, so null or misspelled names
        /// throw NotSupportedException. A numeric string also parses, even one that matches no
        /// member, and such a value falls to the default branch of each switch.
        /// </summary>
        public static Modules ResolveModule(string module)
        {
            if (Enum.TryParse(module, out Modules p))
            {
                return p;
            }
            else
                throw new NotSupportedException();
        }

        #region Overrides of ProjectItemBase

        /// <summary>
        /// Unlike CalculationSettings, an unlisted Modules value falls back to UniversalData
        /// instead of throwing.
        /// </summary>
        public override Type GetDataType()
        {
            switch (ResolveModule(Info.Module))
            {
                case Modules.Trimmer:
                    return typeof(UniversalData);
                case Modules.StiffeningMember:
                    return typeof(StiffeningMemberData);
                case Modules.Facade:
                    return typeof(FacadeData);
                case Modules.Column:
                    return typeof(ColumnData);
                default:
                    return typeof(UniversalData);
            }
        }

        /// <summary>
        /// Every module shares the same file extension.
        /// </summary>
        public override string GetExtension()
        {
            return ".pfdu";
        }

        #endregion
    }
}
