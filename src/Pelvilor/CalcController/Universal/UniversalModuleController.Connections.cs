/*
 * Builds the UI result for one connection of the Universal module from per-member check results,
 * as a fresh result object on each static call. It parses a member number from the connection key,
 * finds that member's check and sets base visibility flags and four strength values, adding those
 * of the next connected member when one is named. With no primary member it picks the numeric
 * settings from force bands of the key member. Otherwise it reads the profiles of the primary
 * member and of the key member and chooses a master connection variant by double or single profile
 * and by whether a next member exists. It calls ApplyConnectionChecks only for small forces and
 * turns on reinforcement for large ones.
 */
using System;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.CalcController.Universal
{
    public partial class UniversalModuleController : CalculationController
    {
        /// <summary>
        /// Vypocet spoju v module Univerzalni
        /// </summary>
        /// <param name="um">Data modulu</param>
        /// <param name="connection">Data Spoje</param>
        /// <param name="beamChecks">Vypocty pro prutove spoje</param>
        private static SimpleConnectionResult CalculateUniversal(UniversalData um, Connection connection, LevelResults beamChecks)
        {
            // Starts from a blank result. Every later branch only sets properties on it, so
            // whatever no branch sets keeps the type's defaults.
            var results = new SimpleConnectionResult();
            
            // The key is a one-letter prefix plus the member number, e.g. "B12" gives 12.
            // Convert.ToInt16 throws FormatException for non-digits and OverflowException above
            // 32767, and an empty key makes Remove throw before parsing. The prefix letter decides
            // beam against panel below: 'B' is a beam, and any other letter takes the panel path.
            int indexBeam = Convert.ToInt16(connection.Key.Remove(0, 1));
            MemberData _member = um.Geometry.Members.Find(x => x.Id == indexBeam);
            bool isBeam = connection.Key[0] == 'B';
            // The check is looked up by the member number parsed from the key, as the next
            // member's check is below; connection.Id is the joint's own number.
            BeamChecks _beamCheck = beamChecks.BeamChecks.Find(x => x.BeamId == indexBeam);

            #region Common UI

            // These flags are the baseline. Every later branch only switches some of them on, or
            // changes the numeric settings, on top of this.
            results.Id = connection.Id;
            results.LoadCommonUI = true;
            results.ConnectionTypeCommonUI = true;
            results.PrimaryMemberCommonUI = true;
            results.NearestColumnVisibleCommonUI = true;
            results.ConnectedMembersCommonUI = false;
            results.ConnectionLineUI = false;
            results.GeometryCommonUI = false;
            results.DetailingCommonUI = false;

            #region SetConnection CommonUI

            // The four strengths mirror fields of the key member's check: RC from maxVzU, N from
            // BeginVyU, Vz from maxVzD and Vy from EndVyU. The lookup above must find a check,
            // since its fields are read here without a null test.
            results.ConnectionCommonUI = ConnectionUMType.Variant01;
            results.RCStrengthCommonUI = _beamCheck.maxVzU;
            results.NStrengthCommonUI = _beamCheck.BeginVyU;
            results.VzStrengthCommonUI = _beamCheck.maxVzD;
            results.VyStrengthCommonUI = _beamCheck.EndVyU;
            results.AdditionalCommonUI = false;

            // When a next member is named, its key is parsed the same way and its check values are
            // added onto the four strengths. For example, maxVzU of 5000 plus 7000 on the next
            // member gives RCStrengthCommonUI 12000. The force bands further down still read only
            // the key member's own check, not these sums.
            if (!string.IsNullOrEmpty(connection.ConnectedMemberNext))
            {
                string keyNext = connection.ConnectedMemberNext.Remove(0, 1);
                int indexBeamNext = Convert.ToInt16(keyNext);
                BeamChecks checkBeamNext = beamChecks.BeamChecks.Find(x => x.BeamId == indexBeamNext);
                results.RCStrengthCommonUI = results.RCStrengthCommonUI + checkBeamNext.maxVzU;
                results.NStrengthCommonUI = results.NStrengthCommonUI + checkBeamNext.BeginVyU;
                results.VzStrengthCommonUI = results.VzStrengthCommonUI + checkBeamNext.maxVzD;
                results.VyStrengthCommonUI = results.VyStrengthCommonUI + checkBeamNext.EndVyU;
            }

            #endregion

            #region Set constructions

            // A PrimaryMember of 0 means no primary member is looked up. The settings then come
            // only from bands of the key member's forces, using shear up/down for beams and VyU at
            // begin/end for panels.
            if (connection.PrimaryMember == 0)
            {
                #region PrimaryMember == 0

                // Defaults for this branch. The band blocks below overwrite NearestColumnCommonUI
                // in every case and reset the three flags only when a force exceeds 15000.
                results.MasterConnectionCommonUI = MasterConnectionUMType.Variant04;
                results.NearestColumnCommonUI = 6;

                results.ConnectionLineUI = false;
                results.GeometryCommonUI = false;
                results.DetailingCommonUI = false;

                // Vypocteni a nastaveni hodnot

                if(isBeam)
                {

                #region Beam

                // This test is separate from the bands. A force of 18000 turns on line, geometry
                // and detailing, yet still falls in the lowest band (6/6/8/4) because 18000 is at
                // most 20000.
                if(_beamCheck.maxVzU > 15000 || _beamCheck.maxVzD > 15000)
                {
                    results.ConnectionLineUI = true;
                    results.GeometryCommonUI = true;
                    results.DetailingCommonUI = true;
                }

                // The bands are compared on the larger of the two shears, so the nested tests here
                // amount to max ≤ 20000. The four ranges do not overlap, so exactly one band block
                // runs. Example: 45000 and 10000 give max 45000 and the 10/10/10/10 band.
                if(_beamCheck.maxVzU <= 20000)
                {
                    if(_beamCheck.maxVzD <= 20000)
                    {
                        results.NearestColumnCommonUI = 6;
                        results.RCDesignCommonUI = 6;
                        results.RCLaubigDesignCommonUI = 8;
                        results.SteelReinforcementCommonUI = 4;
                    }
                }
                // Middle band, 20000 < max ≤ 40000. RCLaubigDesignCommonUI is 8 here, the same as
                // in the lowest band, while the other three settings rise to 8.
                if(System.Math.Max(_beamCheck.maxVzU,_beamCheck.maxVzD) > 20000)
                {
                    if(System.Math.Max(_beamCheck.maxVzU,_beamCheck.maxVzD)<= 40000)
                    {
                        results.NearestColumnCommonUI = 8;
                        results.RCDesignCommonUI = 8;
                        results.RCLaubigDesignCommonUI = 8;
                        results.SteelReinforcementCommonUI = 8;
                    }
                }

                if(System.Math.Max(_beamCheck.maxVzU,_beamCheck.maxVzD) > 40000)
                {
                    if(System.Math.Max(_beamCheck.maxVzU,_beamCheck.maxVzD)<= 60000)
                    {
                        results.NearestColumnCommonUI = 10;
                        results.RCDesignCommonUI = 10;
                        results.RCLaubigDesignCommonUI = 10;
                        results.SteelReinforcementCommonUI = 10;
                    }
                }

                // Above 60000 the settings stay at the 40000–60000 values. This band also adds
                // connection reinforcement and shows the connected members, e.g. a shear of 70000.
                if(System.Math.Max(_beamCheck.maxVzU,_beamCheck.maxVzD) > 60000)
                {
                    results.NearestColumnCommonUI = 10;
                    results.RCDesignCommonUI = 10;
                    results.RCLaubigDesignCommonUI = 10;
                    results.SteelReinforcementCommonUI = 10;
                    results.ConnectionReinforcementCommonUI = 1;
                    results.ConnectedMembersCommonUI = true;
                }
                #endregion

                }
                else
                {
                    //Panel
                    #region Panel

                    if(_beamCheck.BeginVyU > 15000 || _beamCheck.EndVyU > 15000)
                    {
                        results.ConnectionLineUI = true;
                        results.GeometryCommonUI = true;
                        results.DetailingCommonUI = true;
                    }

                    // Panel bands use the same thresholds and the same values as the beam bands.
                    // They test BeginVyU and EndVyU instead of the two shears, so a panel with
                    // BeginVyU 25000 lands in the 8/8/8/8 band.
                    if(_beamCheck.BeginVyU <= 20000)
                    {
                        if(_beamCheck.EndVyU <= 20000)
                        {
                            results.NearestColumnCommonUI = 6;
                            results.RCDesignCommonUI = 6;
                            results.RCLaubigDesignCommonUI = 8;
                            results.SteelReinforcementCommonUI = 4;
                        }
                    }
                    if(System.Math.Max(_beamCheck.BeginVyU,_beamCheck.EndVyU) > 20000)
                    {
                        if(System.Math.Max(_beamCheck.BeginVyU,_beamCheck.EndVyU)<= 40000)
                        {
                            results.NearestColumnCommonUI = 8;
                            results.RCDesignCommonUI = 8;
                            results.RCLaubigDesignCommonUI = 8;
                            results.SteelReinforcementCommonUI = 8;
                        }
                    }
                    if(System.Math.Max(_beamCheck.BeginVyU,_beamCheck.EndVyU) > 40000)
                    {
                        if(System.Math.Max(_beamCheck.BeginVyU,_beamCheck.EndVyU)<= 60000)
                        {
                            results.NearestColumnCommonUI = 10;
                            results.RCDesignCommonUI = 10;
                            results.RCLaubigDesignCommonUI = 10;
                            results.SteelReinforcementCommonUI = 10;
                        }
                    }
                    if(System.Math.Max(_beamCheck.BeginVyU,_beamCheck.EndVyU) > 60000)
                    {
                        results.NearestColumnCommonUI = 10;
                        results.RCDesignCommonUI = 10;
                        results.RCLaubigDesignCommonUI = 10;
                        results.SteelReinforcementCommonUI = 10;
                        results.ConnectionReinforcementCommonUI = 1;
                        results.ConnectedMembersCommonUI = true;
                    }
                    #endregion
                }
                #endregion
            }
            else
            {
                #region PrimaryMember != 0

                // The main member is the primary member that the joint connects to, while the
                // band logic above uses _beamCheck, the check of the key's own member.
                var member = um.Geometry.Members.Find(x => x.Id == connection.PrimaryMember);
                
                // Only the first ProfileResult of the primary member's check is used. If its
                // Profile is null, the whole block is skipped, and the result keeps just the
                // baseline flags and strengths with no master connection variant set.
                BeamChecks _beamCheckBeam = beamChecks.BeamChecks.Find(x => x.BeamId == member.Id);
                var beam = _beamCheckBeam.ProfileResult;
                if (beam[0].Profile != null)
                {
                    // profileType and profileChars describe the primary member's profile. Both
                    // lookups are tied to the module's country code, and the dictionary is indexed
                    // by the profile itself.
                    ProfileType profileType = beam[0].Profile.GetProfileType(um.CountryCode);
                    ProfileChars profileChars = profileType.GetProfiles(um.CountryCode)[beam[0].Profile];
                    
                    // The key member's first profile supplies the panel-side characteristics. It
                    // is read without a null test, so that member's check must carry a profile.
                    ProfileResult beamPanelData = _beamCheck.ProfileResult[0];
                    var profileTypePanel = beamPanelData.Profile.GetProfileType(um.CountryCode);
                    var profileCharsPanel = profileTypePanel.GetProfiles(um.CountryCode)[beamPanelData.Profile];
                    // The DoubleProfile flag of the primary member selects the double or single
                    // variant family. Within each family, the presence of a next member chooses
                    // between the two sub-variants.
                    if (member.DoubleProfile)
                    {
                        #region Double profile

                        results.DoubleProfileCommonUI = true;

                        // A joint between two members on a double primary uses Variant03.
                        if (!string.IsNullOrEmpty(connection.ConnectedMemberNext))
                        {
                            results.MasterConnectionCommonUI = MasterConnectionUMType.Variant03;
                            results.GeometryCommonUI = true;
                            results.DetailingCommonUI = true;
                            results.NearestColumnCommonUI = 6;                           
                            results.RCDesignCommonUI = 5;

                            // ApplyConnectionChecks runs only when all four forces of the key
                            // member are at most 3000. With, say, maxVzU 3500 the result keeps
                            // just the settings made above.
                            if (_beamCheck.maxVzU <= 3000)
                            {
                                if (_beamCheck.maxVzD <= 3000)
                                {
                                    if (_beamCheck.BeginVyU <= 3000)
                                    {
                                        if (_beamCheck.EndVyU <= 3000)
                                        {
                                            ApplyConnectionChecks(um.UniversalDataSystem, results, profileType, profileChars, profileTypePanel, profileCharsPanel);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A single member on a double primary uses Variant02. Here the forces
                            // tested depend on beam or panel, as in the banding above.
                            results.MasterConnectionCommonUI = MasterConnectionUMType.Variant02;
                            results.GeometryCommonUI = true;
                            results.DetailingCommonUI = true;
                            results.NearestColumnCommonUI = 8;                            
                            results.RCDesignCommonUI = 6;

                            if (isBeam)
                            {
                                if (_beamCheck.maxVzU <= 3000 && _beamCheck.maxVzD <= 3000)
                                {
                                    ApplyConnectionChecks(um.UniversalDataSystem, results, profileType, profileChars, profileTypePanel, profileCharsPanel);
                                }
                                // Forces in the 3000–15000 range neither trigger the checks nor
                                // reinforcement. A maxVzU of 10000 leaves only the Variant02
                                // settings, while 16000 adds reinforcement and shows line,
                                // members, geometry and detailing.
                                if (_beamCheck.maxVzU > 15000 || _beamCheck.maxVzD > 15000)
                                {
                                    results.ConnectionReinforcementCommonUI = 1;
                                    results.ConnectedMembersCommonUI = true;
                                    results.ConnectionLineUI = true;
                                    results.GeometryCommonUI = true;
                                    results.DetailingCommonUI = true;
                                }
                            }
                            else
                            {
                                if(_beamCheck.BeginVyU <= 3000 && _beamCheck.EndVyU <= 3000)
                                {
                                    ApplyConnectionChecks(um.UniversalDataSystem, results, profileType, profileChars, profileTypePanel, profileCharsPanel);
                                }
                                if (_beamCheck.BeginVyU > 15000 || _beamCheck.EndVyU > 15000)
                                {
                                    results.ConnectionReinforcementCommonUI = 1;
                                    results.ConnectedMembersCommonUI = true;
                                    results.ConnectionLineUI = true;
                                    results.GeometryCommonUI = true;
                                    results.DetailingCommonUI = true;
                                }
                            }   
                        }
                        #endregion
                    }
                    else
                    {
                        #region Single profile
                        // Joint between two members on a single-profile primary. This mirrors the
                        // double case with Variant03, but also shows the connection line and sets
                        // RCLaubigDesignCommonUI to 8.
                        if (!string.IsNullOrEmpty(connection.ConnectedMemberNext))
                        {
                            results.NearestColumnCommonUI = 8;                          
                            results.RCDesignCommonUI = 5;
                            results.RCLaubigDesignCommonUI = 8;

                            results.GeometryCommonUI = true;
                            results.DetailingCommonUI = true;
                            results.ConnectionLineUI = true;
                            results.DoubleProfileCommonUI = false;
                            results.MasterConnectionCommonUI = MasterConnectionUMType.Variant03;

                            if (_beamCheck.maxVzU <= 3000)
                            {
                                if (_beamCheck.maxVzD <= 3000)
                                {
                                    if (_beamCheck.BeginVyU <= 3000)
                                    {
                                        if (_beamCheck.EndVyU <= 3000)
                                        {
                                            ApplyConnectionChecks(um.UniversalDataSystem, results, profileType, profileChars, profileTypePanel, profileCharsPanel);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Single member on a single primary. The thickness test below decides
                            // the final NearestColumnCommonUI and whether the load section is
                            // shown.
                            results.NearestColumnCommonUI = 8;                           
                            results.RCDesignCommonUI = 6;
                            results.RCLaubigDesignCommonUI = 4;

                            // The primary profile's thickness threshold is 0.002. A thickness of
                            // 0.0015 gives NearestColumnCommonUI 6 and hides the load section,
                            // which was turned on at the start.
                            if (profileChars[ProfileChar.Thickness] >= 0.002)
                            {
                                results.NearestColumnCommonUI = 8;                                
                                results.LoadCommonUI = true;
                            }
                            else
                            {
                                results.NearestColumnCommonUI = 6;                                
                                results.LoadCommonUI = false;
                            }

                            results.MasterConnectionCommonUI = MasterConnectionUMType.Variant01;
                            results.DetailingCommonUI = true;
                            // Same force rules as the double-profile single-member case: checks at
                            // or below 3000, and reinforcement with full visibility above 15000.
                            if (isBeam)
                            {
                                if (_beamCheck.maxVzU <= 3000)
                                {
                                    if (_beamCheck.maxVzD <= 3000)
                                    {
                                        ApplyConnectionChecks(um.UniversalDataSystem, results, profileType, profileChars, profileTypePanel, profileCharsPanel);
                                    }
                                }
                                if (_beamCheck.maxVzU > 15000 || _beamCheck.maxVzD > 15000)
                                {
                                    results.ConnectionReinforcementCommonUI = 1;
                                    results.ConnectedMembersCommonUI = true;
                                    results.ConnectionLineUI = true;
                                    results.GeometryCommonUI = true;
                                    results.DetailingCommonUI = true;
                                }
                            }
                            else
                            {
                                if (_beamCheck.BeginVyU <= 3000 && _beamCheck.EndVyU <= 3000)
                                {
                                    ApplyConnectionChecks(um.UniversalDataSystem, results, profileType, profileChars, profileTypePanel, profileCharsPanel);
                                }
                                if (_beamCheck.BeginVyU > 15000 || _beamCheck.EndVyU > 15000)
                                {
                                    results.ConnectionReinforcementCommonUI = 1;
                                    results.ConnectedMembersCommonUI = true;
                                    results.ConnectionLineUI = true;
                                    results.GeometryCommonUI = true;
                                    results.DetailingCommonUI = true;
                                }
                            }

                            // The connection type of this branch. ApplyConnectionChecks above sets
                            // plate thicknesses and flags, not the type, so nothing is overridden.
                            results.ConnectionCommonUI = ConnectionUMType.Variant03;
                            // A key-member profile no taller than 0.202 additionally shows the
                            // connection line and detailing.
                            if (profileCharsPanel[ProfileChar.Height] <= 0.202)
                            {
                                results.ConnectionLineUI = true;
                                results.DetailingCommonUI = true;
                                results.ConnectionCommonUI = ConnectionUMType.Variant03;
                            } 
                            // The PFS test uses profileType, the primary member's type, while the
                            // height comes from the key member's profile. Only when both hold are
                            // the connected members shown as well.
                            if (profileType == ProfileType.PFS && profileCharsPanel[ProfileChar.Height] <= 0.202)
                            {
                                results.ConnectedMembersCommonUI = true;
                                results.ConnectionLineUI = true;
                                results.DetailingCommonUI = true;
                                results.ConnectionCommonUI = ConnectionUMType.Variant03;
                            }
                        }
                        #endregion
                    }
                }
                #endregion
            }
            #endregion
            #endregion

            // The caller receives the filled result. No state outside this object is changed.
            return results;
        }
    }
}
