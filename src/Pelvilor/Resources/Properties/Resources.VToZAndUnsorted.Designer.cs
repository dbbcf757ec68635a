namespace Pelvilor.Resources.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources
    {

        /// <summary>
        ///   Looks up a localized string similar to Criterion.
        /// </summary>
        public static string VS_Criterium => ResourceManager.GetString("VS_Criterium", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Optimization.
        /// </summary>
        public static string VS_Optimization 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_Optimization", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Point Force (N).
        /// </summary>
        public static string VS_PointForce 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_PointForce", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Point force.
        /// </summary>
        public static string VS_PointForceTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_PointForceTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Profile.
        /// </summary>
        public static string VS_Profile 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_Profile", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Profile Height (mm).
        /// </summary>
        public static string VS_ProfileHeight 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_ProfileHeight", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Purlin Stability.
        /// </summary>
        public static string VS_PurlinStability 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_PurlinStability", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Purlin Stability Unsupported.
        /// </summary>
        public static string VS_PurlinStabilityNonRestrainedTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_PurlinStabilityNonRestrainedTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Purlin Stability Supported.
        /// </summary>
        public static string VS_PurlinStabilityRestrainedTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_PurlinStabilityRestrainedTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Purlin Stability.
        /// </summary>
        public static string VS_PurlinStabilityTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_PurlinStabilityTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Reinforcement.
        /// </summary>
        public static string VS_Reinforcement 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_Reinforcement", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Results.
        /// </summary>
        public static string VS_Results 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_Results", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Roof Angle (°).
        /// </summary>
        public static string VS_RoofAngle 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_RoofAngle", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Roof angle.
        ///Default value is 15°, click to change.
        ///Note, that snow and wind loads wasn&apos;t recalculated because of wind load dependencies on roof angle.
        ///If you need specific roof angle please calculate wind load by the wind module and type finaly coefficients you need into inputs of this module.
        ///.
        /// </summary>
        public static string VS_RoofAngle15TT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_RoofAngle15TT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Roof angle.
        /// </summary>
        public static string VS_RoofAngleTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_RoofAngleTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Value &gt; 75°, using values from wind module could be inaccurate.
        ///Change it by rewritting wind pressure or wind uplift values..
        /// </summary>
        public static string VS_RoofAngleValidationMessage 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_RoofAngleValidationMessage", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Scroll one profile down. Only profiles with enabled calculation will be changed..
        /// </summary>
        public static string VS_ScrollDownCommandCSSTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_ScrollDownCommandCSSTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Scroll one cross section down. Only cross sections with enabled calculation will be changed..
        /// </summary>
        public static string VS_ScrollDownCommandStrutsTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_ScrollDownCommandStrutsTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Scroll one profile up. Only profiles with enabled calculation will be changed..
        /// </summary>
        public static string VS_ScrollUpCommandCSSTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_ScrollUpCommandCSSTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Scroll one cross section up. Only cross sections with enabled calculation will be changed..
        /// </summary>
        public static string VS_ScrollUpCommandStrutsTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_ScrollUpCommandStrutsTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to 2nd Order Effect Included.
        /// </summary>
        public static string VS_SecondOrderEffect 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SecondOrderEffect", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to 2nd order effect impact is computed by increased axial force influence on moments and displacements. It takes in account effect of combination of axial pull force and bending moment in two extreme positions (under insulation and suspended) and co-existing contrary force..
        /// </summary>
        public static string VS_SecondOrderEffectTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SecondOrderEffectTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Set all profiles to this same one..
        /// </summary>
        public static string VS_SetAllProfilesTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SetAllProfilesTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Set all cross sections to this same one..
        /// </summary>
        public static string VS_SetAllStrutsTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SetAllStrutsTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Snow Accumulation and Forces.
        /// </summary>
        public static string VS_SnowAccuAndForces 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SnowAccuAndForces", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Snow Accumulation at the Beginning (L/4).
        /// </summary>
        public static string VS_SnowAccuBegSpan 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SnowAccuBegSpan", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Snow Accumulation in the End (3L/4).
        /// </summary>
        public static string VS_SnowAccuEndSpan 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SnowAccuEndSpan", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Snow Accumulation.
        /// </summary>
        public static string VS_SnowAccumulation 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SnowAccumulation", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Lengths of snow accumulation must be between 0.1 and 1..
        /// </summary>
        public static string VS_SnowAccumulationLengthsInputNotValid 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SnowAccumulationLengthsInputNotValid", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Valid are only values from 0.1 to 1.
        ///If set higher value than 1, a critical error: Values of snow accumulation has to be in range from 0.1 - 1!.
        ///.
        /// </summary>
        public static string VS_SnowAccumulationsInputNotValid 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SnowAccumulationsInputNotValid", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to % of snow covered area of the roof, this doesn&apos;t change w = ce *ct *s. This is only coefficient to add supplementary uniformly distributed load caused by snow presence in two-thirds of the beam..
        /// </summary>
        public static string VS_SnowAccumulationTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SnowAccumulationTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Snow Load (kN/m&lt;sup&gt;2&lt;/sup&gt;).
        /// </summary>
        public static string VS_SnowLoad 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SnowLoad", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Set value of the snow load. This should be final value calculated by the Snow Load Module..
        /// </summary>
        public static string VS_SnowLoadTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SnowLoadTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Stiffness of Effective Cross-section (Ieff).
        /// </summary>
        public static string VS_StiffEffective 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_StiffEffective", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Use stiffness of effective cross section in deflection calculation (if well filled) or stiffness of full cross section (not recommended).
        ///Note that this stiffness is always used in ULS Strength and Stability checks. .
        /// </summary>
        public static string VS_StiffEffectiveTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_StiffEffectiveTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Stiffness for Deflection.
        /// </summary>
        public static string VS_StiffForDefl 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_StiffForDefl", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Stiffness for Deflection.
        /// </summary>
        public static string VS_StiffForDeflTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_StiffForDeflTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Stiffness of Full Cross-section (Ibrut).
        /// </summary>
        public static string VS_StiffFull 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_StiffFull", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Use stiffness of full cross section in deflection calculation (not recommended).
        ///Note that this stiffness is always used in ULS Strength and Stability checks. .
        /// </summary>
        public static string VS_StiffFullTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_StiffFullTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Struts.
        /// </summary>
        public static string VS_Struts 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_Struts", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Struts are used only if version with struts is selected..
        /// </summary>
        public static string VS_StrutsAutomat 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_StrutsAutomat", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Struts 2x2 (mm) - only for user defined.
        /// </summary>
        public static string VS_StrutsUserDefined 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_StrutsUserDefined", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplementary Load (kN/m&lt;sup&gt;2&lt;/sup&gt;).
        /// </summary>
        public static string VS_SupplementaryLoad 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SupplementaryLoad", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to This load addition is not regulated by any standard and designer can change its value according his local experiences..
        /// </summary>
        public static string VS_SupplementaryLoadTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_SupplementaryLoadTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to This version isn&apos;t bundled with more than 1 strut..
        /// </summary>
        public static string VS_TooManyStruts 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_TooManyStruts", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Total Beam Weight.
        /// </summary>
        public static string VS_TotalBeamWeight 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_TotalBeamWeight", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Wind Pressure.
        /// </summary>
        public static string VS_WindPressure 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_WindPressure", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Wind pressure represents wind suction in particular places of roof design.
        ///It is a sum of cpi (inner pressure n=0, 0.75) and ce * cpe + cf (external pressure coefficients in combination with structural factor.
        ///Value of 1 means the same load as snow load..
        /// </summary>
        public static string VS_WindPressureTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_WindPressureTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Wind Uplift.
        /// </summary>
        public static string VS_WindUplift 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_WindUplift", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Wind uplift represents wind suction in particular places of roof design.
        ///It is a sum of Cpe,1 or two third of cpi,0 and Cpe,10..
        /// </summary>
        public static string VS_WindUpliftTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VS_WindUpliftTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Bay.
        /// </summary>
        public static string VSR_Bay 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_Bay", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to SUMMARIZING OF RESULTS.
        /// </summary>
        public static string VSR_BriefHeader 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_BriefHeader", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Brief Report.
        /// </summary>
        public static string VSR_BriefReport 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_BriefReport", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Creates brief HTML report..
        /// </summary>
        public static string VSR_BriefReportTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_BriefReportTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to RESULTS SUMMARY.
        /// </summary>
        public static string VSR_BriefResults 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_BriefResults", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Comb. Coeff.
        /// </summary>
        public static string VSR_CombiCoeff 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_CombiCoeff", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to value Nr. 2 may not be used if comb. coeff. &gt;= 1.
        ///BROWSE FOR CATEGORIES H in a national annex.
        ///
        ///.
        /// </summary>
        public static string VSR_CombiDescrTableCategH 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_CombiDescrTableCategH", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to One comb.cases are dealing with the pos.wind and the other one deals with neg.wind.
        ///Note that down comb.cases where qh,s&gt; 0 are considered with vertica wind instead of horizontal wind..
        /// </summary>
        public static string VSR_CombiDescrTableContent2 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_CombiDescrTableContent2", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Positive vertical wind is not considered because the value of qh,s is considered equal to &gt;= 0.15 . This way it is on the safe side and due to the sign of the effects it is not possible to omit z.B. service.
        ///Note that down comb.cases where qh,s&gt; 0 are considered with vertica wind instead of horizontal wind..
        /// </summary>
        public static string VSR_CombiDescrTableContent2Ar 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_CombiDescrTableContent2Ar", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Positive vertical wind is not considered because the value of qh,s is considered equal to 0; due to the sign of the effects it is not excluded (1/3 of all variable actions z.b. service), but it remains on the safe side..
        /// </summary>
        public static string VSR_CombiDescrTableContent2Br 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_CombiDescrTableContent2Br", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Negative vertical wind is not considered due to the sign of the resulting effects..
        ///.
        /// </summary>
        public static string VSR_CombiDescrTableContent3 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_CombiDescrTableContent3", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Vertical plus wind not vary (comb. 2 is not used for description:).
        /// </summary>
        public static string VSR_CombiDescrTableTitle2 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_CombiDescrTableTitle2", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Plus wind not vary.
        /// </summary>
        public static string VSR_CombiDescrTableTitle2Ar 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_CombiDescrTableTitle2Ar", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Vertical wind not vary.
        /// </summary>
        public static string VSR_CombiDescrTableTitle2Br 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_CombiDescrTableTitle2Br", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to CONTINUOUS BEAM GEOMETRY.
        /// </summary>
        public static string VSR_ContBeamGeometry 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_ContBeamGeometry", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Crit. .
        /// </summary>
        public static string VSR_Crit 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_Crit", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to CRITERION.
        /// </summary>
        public static string VSR_Criterion 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_Criterion", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Centroid of Effective Cross-Section.
        /// </summary>
        public static string VSR_CritTableHeader1 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_CritTableHeader1", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Deflection.
        /// </summary>
        public static string VSR_CritTableHeader2 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_CritTableHeader2", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Bearing Stress.
        /// </summary>
        public static string VSR_CritTableHeader3 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_CritTableHeader3", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to DEFLECTION CONTROL.
        /// </summary>
        public static string VSR_Deflection 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_Deflection", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Acd,ex,s,d in flanges and
        ///Acd,ex,w,d in webs.
        ///In the spans between supports.
        ///.
        /// </summary>
        public static string VSR_DetailAcExsd 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_DetailAcExsd", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Acd,ex,s,f in flanges and
        ///Acd,ex,w,f in webs.
        ///On the overlaps.
        ///.
        /// </summary>
        public static string VSR_DetailAcExsf 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_DetailAcExsf", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Detailed Report.
        /// </summary>
        public static string VSR_DetailedReport 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_DetailedReport", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Creates detailed HTML report..
        /// </summary>
        public static string VSR_DetailedReportTT 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_DetailedReportTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to GEOMETRY.
        /// </summary>
        public static string VSR_DetailGeometry 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_DetailGeometry", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to DETAILED REPORT.
        /// </summary>
        public static string VSR_DetailHeader 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_DetailHeader", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to RESULTS.
        /// </summary>
        public static string VSR_DetailResults 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_DetailResults", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to RESULTS.
        /// </summary>
        public static string VSR_DetailUdp 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_DetailUdp", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Wupl.
        /// </summary>
        public static string VSR_DetailWupl 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_DetailWupl", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to qt.
        /// </summary>
        public static string VSR_ImposedLoadBr 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_ImposedLoadBr", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to INTERNAL FORCES, REACTIONS AND DEFLECTION.
        /// </summary>
        public static string VSR_InternalForces 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_InternalForces", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Internal forces, reactions and deflection.
        /// </summary>
        public static string VSR_IntForcesAndDeformImageTitle 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_IntForcesAndDeformImageTitle", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Left Overlap.
        /// </summary>
        public static string VSR_LeftLap 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_LeftLap", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Load comb. coef. .
        /// </summary>
        public static string VSR_LoadCoeff 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_LoadCoeff", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Load Type.
        /// </summary>
        public static string VSR_LoadType 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_LoadType", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Load Width.
        /// </summary>
        public static string VSR_LoadWidth 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_LoadWidth", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to lpi.
        /// </summary>
        public static string VSR_LPi 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_LPi", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Notice.
        /// </summary>
        public static string VSR_Notice 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_Notice", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Number of struts per purlin.
        /// </summary>
        public static string VSR_NumberOfStruts 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_NumberOfStruts", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Overlap Beg.
        /// </summary>
        public static string VSR_OverlapBeg 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_OverlapBeg", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Overlap End.
        /// </summary>
        public static string VSR_OverlapEnd 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_OverlapEnd", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Position.
        /// </summary>
        public static string VSR_Position 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_Position", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to ppi.
        /// </summary>
        public static string VSR_PPi 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_PPi", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Profile.
        /// </summary>
        public static string VSR_Profile 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_Profile", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Unsatisfied.
        /// </summary>
        public static string VSR_PurlinLineNotOk 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_PurlinLineNotOk", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Verified.
        /// </summary>
        public static string VSR_PurlinLineOk 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_PurlinLineOk", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Purlin Length.
        /// </summary>
        public static string VSR_PurlinsLength 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_PurlinsLength", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Ratio S.L.S. .
        /// </summary>
        public static string VSR_RatioSLS 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_RatioSLS", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Ratio U.L.S. .
        /// </summary>
        public static string VSR_RatioULS 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_RatioULS", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Reinf. Left.P.
        /// </summary>
        public static string VSR_ReinfLeftPos 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_ReinfLeftPos", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Reinforcement Length .
        /// </summary>
        public static string VSR_ReinfLength 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_ReinfLength", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Reinforcement.
        /// </summary>
        public static string VSR_Reinforcement 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_Reinforcement", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Results of ULS and SLS verifications and reinforcement parameters.*
        ///SLS values verify only if angle of roof ≤ 15°.
        /// </summary>
        public static string VSR_ResultsTableStar 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_ResultsTableStar", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Right Overlap.
        /// </summary>
        public static string VSR_RightLap 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_RightLap", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to SLS not verified: Negative deflection limit 1/300 exceeded.
        /// </summary>
        public static string VSR_SlsNegDeflExceeded 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_SlsNegDeflExceeded", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to SLS not verified .
        /// </summary>
        public static string VSR_SlsNotOk 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_SlsNotOk", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Snow Accumulation Load.
        /// </summary>
        public static string VSR_SnowAccuLoadTableCaption 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_SnowAccuLoadTableCaption", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Span.
        /// </summary>
        public static string VSR_Span 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_Span", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to lspi.
        /// </summary>
        public static string VSR_Spani 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_Spani", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Strut Type.
        /// </summary>
        public static string VSR_StrutType 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_StrutType", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Support.
        /// </summary>
        public static string VSR_Support 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_Support", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to ULS not verified .
        /// </summary>
        public static string VSR_UlsNotOk 
        { 
            get 
            { 
                return ResourceManager.GetString("VSR_UlsNotOk", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Vzdálenost mezi vaznicemi 2a3.
        /// </summary>
        public static string VzdálenostMeziVaznicemi2a3 
        { 
            get 
            { 
                return ResourceManager.GetString("VzdálenostMeziVaznicemi2a3", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Wall.
        /// </summary>
        public static string Wall 
        { 
            get 
            { 
                return ResourceManager.GetString("Wall", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string Warning 
        { 
            get 
            { 
                return ResourceManager.GetString("Warning", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Weight.
        /// </summary>
        public static string Weight 
        { 
            get 
            { 
                return ResourceManager.GetString("Weight", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Welds.
        /// </summary>
        public static string Welds 
        { 
            get 
            { 
                return ResourceManager.GetString("Welds", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to ThickW.
        /// </summary>
        public static string WeldThicknessShort 
        { 
            get 
            { 
                return ResourceManager.GetString("WeldThicknessShort", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Weld Throat Thickness.
        /// </summary>
        public static string WeldThroatThickness 
        { 
            get 
            { 
                return ResourceManager.GetString("WeldThroatThickness", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Whole floor beam.
        /// </summary>
        public static string WholeFloorBeam 
        { 
            get 
            { 
                return ResourceManager.GetString("WholeFloorBeam", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Wind.
        /// </summary>
        public static string Wind 
        { 
            get 
            { 
                return ResourceManager.GetString("Wind", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Wind Load Generator.
        /// </summary>
        public static string WindLoadGenerator 
        { 
            get 
            { 
                return ResourceManager.GetString("WindLoadGenerator", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Click to open external calculation parameter module for wind load..
        /// </summary>
        public static string WindMapButtonTT 
        { 
            get 
            { 
                return ResourceManager.GetString("WindMapButtonTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Wind Module.
        /// </summary>
        public static string WindModule 
        { 
            get 
            { 
                return ResourceManager.GetString("WindModule", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Wind actions on canopy.
        /// </summary>
        public static string WindModuleCEN 
        { 
            get 
            { 
                return ResourceManager.GetString("WindModuleCEN", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Wind Pressure (CEN).
        /// </summary>
        public static string WindPressure 
        { 
            get 
            { 
                return ResourceManager.GetString("WindPressure", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Wind Uplift (CEN).
        /// </summary>
        public static string WindUplift 
        { 
            get 
            { 
                return ResourceManager.GetString("WindUplift", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to save the PDF..
        /// </summary>
        public static string SavePdfFailed 
        { 
            get 
            { 
                return ResourceManager.GetString("SavePdfFailed", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Calculation settings.
        /// </summary>
        public static string MenuCalcSettings 
        { 
            get 
            { 
                return ResourceManager.GetString("MenuCalcSettings", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Side rails.
        /// </summary>
        public static string SideRails 
        { 
            get 
            { 
                return ResourceManager.GetString("SideRails", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string No 
        { 
            get 
            { 
                return ResourceManager.GetString("No", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string Yes 
        { 
            get 
            { 
                return ResourceManager.GetString("Yes", resourceCulture); 
            } 
        }
    

        /// <summary>
        ///   Looks up a localized string similar to Pelvilor file.
        /// </summary>
        public static string PelvilorFile 
        { 
            get 
            { 
                return ResourceManager.GetString("PelvilorFile", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Do you want to save the data?.
        /// </summary>
        public static string SaveDataDialogQuestion 
        { 
            get 
            { 
                return ResourceManager.GetString("SaveDataDialogQuestion", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to To project.
        /// </summary>
        public static string SaveDataDialogBtnToProject 
        { 
            get 
            { 
                return ResourceManager.GetString("SaveDataDialogBtnToProject", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to To file.
        /// </summary>
        public static string SaveDataDialogBtnToFile 
        { 
            get 
            { 
                return ResourceManager.GetString("SaveDataDialogBtnToFile", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Discard.
        /// </summary>
        public static string SaveDataDialogBtnDiscard 
        { 
            get 
            { 
                return ResourceManager.GetString("SaveDataDialogBtnDiscard", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Purlins.
        /// </summary>
        public static string Purlins 
        { 
            get 
            { 
                return ResourceManager.GetString("Purlins", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Mezzanine floors.
        /// </summary>
        public static string MezzanineFloors 
        { 
            get 
            { 
                return ResourceManager.GetString("MezzanineFloors", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to An item with this name already exists in the project.
        /// </summary>
        public static string ProjectItemNameExistsError 
        { 
            get 
            { 
                return ResourceManager.GetString("ProjectItemNameExistsError", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        public static string PrintTT 
        { 
            get 
            { 
                return ResourceManager.GetString("PrintTT", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Strut profile.
        /// </summary>
        public static string UM_StrutsProfile 
        { 
            get 
            { 
                return ResourceManager.GetString("UM_StrutsProfile", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Simple.
        /// </summary>
        public static string Simple 
        { 
            get 
            { 
                return ResourceManager.GetString("Simple", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Restrained.
        /// </summary>
        public static string Restrained 
        { 
            get 
            { 
                return ResourceManager.GetString("Restrained", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Non-restrained.
        /// </summary>
        public static string NonRestrained 
        { 
            get 
            { 
                return ResourceManager.GetString("NonRestrained", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Point force.
        /// </summary>
        public static string UM_PointForce 
        { 
            get 
            { 
                return ResourceManager.GetString("UM_PointForce", resourceCulture); 
            } 
        }






        /// <summary>
        ///   Looks up a localized string similar to User template.
        /// </summary>
        public static string UM_UserTemplate 
        { 
            get 
            { 
                return ResourceManager.GetString("UM_UserTemplate", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Select template.
        /// </summary>
        public static string UM_SelectTemplate 
        { 
            get 
            { 
                return ResourceManager.GetString("UM_SelectTemplate", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Project.
        /// </summary>
        public static string Project {
            get {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pelvilor project.
        /// </summary>
        public static string PelvilorProject {
            get {
                return ResourceManager.GetString("PelvilorProject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Universal.
        /// </summary>
        public static string UniversalModule 
        { 
            get 
            { 
                return ResourceManager.GetString("UniversalModule", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string similar to Project items.
        /// </summary>
        public static string ProjectItems {
            get {
                return ResourceManager.GetString("ProjectItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recent files.
        /// </summary>
        public static string RecentFiles {
            get {
                return ResourceManager.GetString("RecentFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to _About.
        /// </summary>
        public static string MenuAbout {
            get {
                return ResourceManager.GetString("MenuAbout", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to _Projects manager.
        /// </summary>
        public static string MenuProjectsManager {
            get {
                return ResourceManager.GetString("MenuProjectsManager", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to _Options.
        /// </summary>
        public static string MenuOptions {
            get {
                return ResourceManager.GetString("MenuOptions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print settings.
        /// </summary>
        public static string MenuSettingsPrintOut {
            get {
                return ResourceManager.GetString("MenuSettingsPrintOut", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Note.
        /// </summary>
        public static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }

        public static string ntf_NonStandardSpacingMessage {
            get {
                return ResourceManager.GetString("ntf_NonStandardSpacingMessage", resourceCulture);
            }
        }

        public static string VS_LapsStandard {
            get {
                return ResourceManager.GetString("VS_LapsStandard", resourceCulture);
            }
        }

        public static string VS_LapsModifStandard {
            get {
                return ResourceManager.GetString("VS_LapsModifStandard", resourceCulture);
            }
        }

        public static string VS_BayLengthValidationMessage {
            get {
                return ResourceManager.GetString("VS_BayLengthValidationMessage", resourceCulture);
            }
        }

        public static string VS_BayLengthValidationMessage2 {
            get {
                return ResourceManager.GetString("VS_BayLengthValidationMessage2", resourceCulture);
            }
        }

        public static string VS_BayMinLengthInnerValidationMessage {
            get {
                return ResourceManager.GetString("VS_BayMinLengthInnerValidationMessage", resourceCulture);
            }
        }

        public static string VS_BayMinLengthOuterValidationMessage {
            get {
                return ResourceManager.GetString("VS_BayMinLengthOuterValidationMessage", resourceCulture);
            }
        }

        public static string VS_ExceededMaxNumberOfProfiles {
            get {
                return ResourceManager.GetString("VS_ExceededMaxNumberOfProfiles", resourceCulture);
            }
        }

        public static string VS_LoadSituationAcExsd {
            get {
                return ResourceManager.GetString("VS_LoadSituationAcExsd", resourceCulture);
            }
        }

        public static string VS_LoadSituationAcExsdTT {
            get {
                return ResourceManager.GetString("VS_LoadSituationAcExsdTT", resourceCulture);
            }
        }

        public static string VS_LoadSituationAcExsf {
            get {
                return ResourceManager.GetString("VS_LoadSituationAcExsf", resourceCulture);
            }
        }

        public static string VS_LoadSituationAcExsfTT {
            get {
                return ResourceManager.GetString("VS_LoadSituationAcExsfTT", resourceCulture);
            }
        }

        public static string VS_LoadSituationAll {
            get {
                return ResourceManager.GetString("VS_LoadSituationAll", resourceCulture);
            }
        }

        public static string VS_LoadSituationAllTT {
            get {
                return ResourceManager.GetString("VS_LoadSituationAllTT", resourceCulture);
            }
        }

        public static string VS_LoadSituationUdp {
            get {
                return ResourceManager.GetString("VS_LoadSituationUdp", resourceCulture);
            }
        }

        public static string VS_LoadSituationUdpTT {
            get {
                return ResourceManager.GetString("VS_LoadSituationUdpTT", resourceCulture);
            }
        }

        public static string VS_LoadSituationWupl {
            get {
                return ResourceManager.GetString("VS_LoadSituationWupl", resourceCulture);
            }
        }

        public static string VS_LoadSituationWuplTT {
            get {
                return ResourceManager.GetString("VS_LoadSituationWuplTT", resourceCulture);
            }
        }

        public static string VS_NegativedeflectionWarning {
            get {
                return ResourceManager.GetString("VS_NegativedeflectionWarning", resourceCulture);
            }
        }

        public static string VS_NormalForceValidationMessage {
            get {
                return ResourceManager.GetString("VS_NormalForceValidationMessage", resourceCulture);
            }
        }

        public static string VS_NotEnaughStruts {
            get {
                return ResourceManager.GetString("VS_NotEnaughStruts", resourceCulture);
            }
        }

        public static string tabName_CombinationsAccSnow {
            get {
                return ResourceManager.GetString("tabName_CombinationsAccSnow", resourceCulture);
            }
        }

        public static string RoofApex {
            get {
                return ResourceManager.GetString("RoofApex", resourceCulture);
            }
        }

        public static string SideWall {
            get {
                return ResourceManager.GetString("SideWall", resourceCulture);
            }
        }

        public static string MaximumStruts {
            get {
                return ResourceManager.GetString("MaximumStruts", resourceCulture);
            }
        }

        public static string SecondStrut {
            get {
                return ResourceManager.GetString("SecondStrut", resourceCulture);
            }
        }

        public static string ThirdStrut {
            get {
                return ResourceManager.GetString("ThirdStrut", resourceCulture);
            }
        }

        public static string FourthStrut {
            get {
                return ResourceManager.GetString("FourthStrut", resourceCulture);
            }
        }

        public static string FifthStrut {
            get {
                return ResourceManager.GetString("FifthStrut", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Combination settings.
        /// </summary>
        public static string REPORT_CombinationSettings {
            get {
                return ResourceManager.GetString("REPORT_CombinationSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trimmer.
        /// </summary>
        public static string UM_Trimmer 
        { 
            get 
            { 
                return ResourceManager.GetString("UM_Trimmer", resourceCulture); 
            } 
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string LoadDistributedForcesMinDistance1st {
            get {
                return ResourceManager.GetString("LoadDistributedForcesMinDistance1st", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string MF_CleatCollisionAction {
            get {
                return ResourceManager.GetString("MF_CleatCollisionAction", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string MF_CleatCollisionMessage {
            get {
                return ResourceManager.GetString("MF_CleatCollisionMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string MF_Load {
            get {
                return ResourceManager.GetString("MF_Load", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string MF_WarningC_ {
            get {
                return ResourceManager.GetString("MF_WarningC_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string MF_WarningNotch {
            get {
                return ResourceManager.GetString("MF_WarningNotch", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string MakeStructureSymetricalWarning {
            get {
                return ResourceManager.GetString("MakeStructureSymetricalWarning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string MaxBeamDimensionWarning {
            get {
                return ResourceManager.GetString("MaxBeamDimensionWarning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string NextBeamDimensionToolTip {
            get {
                return ResourceManager.GetString("NextBeamDimensionToolTip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string OppositeBeamsTooCloseErr {
            get {
                return ResourceManager.GetString("OppositeBeamsTooCloseErr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string PreviousBeamDimensionToolTip {
            get {
                return ResourceManager.GetString("PreviousBeamDimensionToolTip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Side {
            get {
                return ResourceManager.GetString("Side", resourceCulture);
            }
        }

        public static string Accident_1 {
            get {
                return ResourceManager.GetString("Accident_1", resourceCulture);
            }
        }

        public static string Accident_2 {
            get {
                return ResourceManager.GetString("Accident_2", resourceCulture);
            }
        }

        public static string Angle_ {
            get {
                return ResourceManager.GetString("Angle_", resourceCulture);
            }
        }

        public static string Bath_ {
            get {
                return ResourceManager.GetString("Bath_", resourceCulture);
            }
        }

        public static string Bay {
            get {
                return ResourceManager.GetString("Bay", resourceCulture);
            }
        }

        public static string Bottom_Web {
            get {
                return ResourceManager.GetString("Bottom_Web", resourceCulture);
            }
        }

        public static string Buckling_reduction_factor {
            get {
                return ResourceManager.GetString("Buckling_reduction_factor", resourceCulture);
            }
        }

        public static string CR_FullSnowLoad {
            get {
                return ResourceManager.GetString("CR_FullSnowLoad", resourceCulture);
            }
        }

        public static string CR_ImposedLoad_PartialSnowLoad {
            get {
                return ResourceManager.GetString("CR_ImposedLoad_PartialSnowLoad", resourceCulture);
            }
        }

        public static string Calculation_settings {
            get {
                return ResourceManager.GetString("Calculation_settings", resourceCulture);
            }
        }

        public static string CheckDeflectionUnit {
            get {
                return ResourceManager.GetString("CheckDeflectionUnit", resourceCulture);
            }
        }

        public static string Check_Result {
            get {
                return ResourceManager.GetString("Check_Result", resourceCulture);
            }
        }

        public static string Dead_load {
            get {
                return ResourceManager.GetString("Dead_load", resourceCulture);
            }
        }

        public static string Distance02 {
            get {
                return ResourceManager.GetString("Distance02", resourceCulture);
            }
        }

        public static string Dn_c {
            get {
                return ResourceManager.GetString("Dn_c", resourceCulture);
            }
        }

        public static string Double_Profile {
            get {
                return ResourceManager.GetString("Double_Profile", resourceCulture);
            }
        }

        public static string Ds_c {
            get {
                return ResourceManager.GetString("Ds_c", resourceCulture);
            }
        }

        public static string FireCalculation {
            get {
                return ResourceManager.GetString("FireCalculation", resourceCulture);
            }
        }

        public static string FireCheck {
            get {
                return ResourceManager.GetString("FireCheck", resourceCulture);
            }
        }

        public static string Flange {
            get {
                return ResourceManager.GetString("Flange", resourceCulture);
            }
        }

        public static string GUA_DeflectionOfSecondSnowLoadCase {
            get {
                return ResourceManager.GetString("GUA_DeflectionOfSecondSnowLoadCase", resourceCulture);
            }
        }

        public static string Identical_z {
            get {
                return ResourceManager.GetString("Identical_z", resourceCulture);
            }
        }

        public static string Input_values {
            get {
                return ResourceManager.GetString("Input_values", resourceCulture);
            }
        }

        public static string Joint {
            get {
                return ResourceManager.GetString("Joint", resourceCulture);
            }
        }

        public static string Joint1 {
            get {
                return ResourceManager.GetString("Joint1", resourceCulture);
            }
        }

        public static string Joint2 {
            get {
                return ResourceManager.GetString("Joint2", resourceCulture);
            }
        }

        public static string Joint_ {
            get {
                return ResourceManager.GetString("Joint_", resourceCulture);
            }
        }

        public static string Joints {
            get {
                return ResourceManager.GetString("Joints", resourceCulture);
            }
        }

        public static string Length1 {
            get {
                return ResourceManager.GetString("Length1", resourceCulture);
            }
        }

        public static string Live_load_deflection {
            get {
                return ResourceManager.GetString("Live_load_deflection", resourceCulture);
            }
        }

        public static string Load0 {
            get {
                return ResourceManager.GetString("Load0", resourceCulture);
            }
        }

        public static string Load1 {
            get {
                return ResourceManager.GetString("Load1", resourceCulture);
            }
        }

        public static string Load2 {
            get {
                return ResourceManager.GetString("Load2", resourceCulture);
            }
        }

        public static string LoadCR {
            get {
                return ResourceManager.GetString("LoadCR", resourceCulture);
            }
        }

        public static string Load_ {
            get {
                return ResourceManager.GetString("Load_", resourceCulture);
            }
        }

        public static string Loads {
            get {
                return ResourceManager.GetString("Loads", resourceCulture);
            }
        }

        public static string Model {
            get {
                return ResourceManager.GetString("Model", resourceCulture);
            }
        }

        public static string Nd {
            get {
                return ResourceManager.GetString("Nd", resourceCulture);
            }
        }

        public static string Normal {
            get {
                return ResourceManager.GetString("Normal", resourceCulture);
            }
        }

        public static string Notes {
            get {
                return ResourceManager.GetString("Notes", resourceCulture);
            }
        }

        public static string Notes1 {
            get {
                return ResourceManager.GetString("Notes1", resourceCulture);
            }
        }

        public static string Notes2 {
            get {
                return ResourceManager.GetString("Notes2", resourceCulture);
            }
        }

        public static string Notes3 {
            get {
                return ResourceManager.GetString("Notes3", resourceCulture);
            }
        }

        public static string Notes4 {
            get {
                return ResourceManager.GetString("Notes4", resourceCulture);
            }
        }

        public static string Notes6 {
            get {
                return ResourceManager.GetString("Notes6", resourceCulture);
            }
        }

        public static string Outside {
            get {
                return ResourceManager.GetString("Outside", resourceCulture);
            }
        }

        public static string Overlap {
            get {
                return ResourceManager.GetString("Overlap", resourceCulture);
            }
        }

        public static string OverlapBETA1_NoneCaption {
            get {
                return ResourceManager.GetString("OverlapBETA1_NoneCaption", resourceCulture);
            }
        }

        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }

        public static string Profile_ {
            get {
                return ResourceManager.GetString("Profile_", resourceCulture);
            }
        }

        public static string Purlin_Calculate_Report_Title {
            get {
                return ResourceManager.GetString("Purlin_Calculate_Report_Title", resourceCulture);
            }
        }

        public static string Reinforce {
            get {
                return ResourceManager.GetString("Reinforce", resourceCulture);
            }
        }

        public static string Sandwich_Panel_Data {
            get {
                return ResourceManager.GetString("Sandwich_Panel_Data", resourceCulture);
            }
        }

        public static string Segment {
            get {
                return ResourceManager.GetString("Segment", resourceCulture);
            }
        }

        public static string Selsalix {
            get {
                return ResourceManager.GetString("Selsalix", resourceCulture);
            }
        }

        public static string SnowDrifts {
            get {
                return ResourceManager.GetString("SnowDrifts", resourceCulture);
            }
        }

        public static string Snow_Normal_value_ {
            get {
                return ResourceManager.GetString("Snow_Normal_value_", resourceCulture);
            }
        }

        public static string StrutsTitle {
            get {
                return ResourceManager.GetString("StrutsTitle", resourceCulture);
            }
        }

        public static string Supplementary_ {
            get {
                return ResourceManager.GetString("Supplementary_", resourceCulture);
            }
        }

        public static string Talvedex {
            get {
                return ResourceManager.GetString("Talvedex", resourceCulture);
            }
        }

        public static string Top_Web {
            get {
                return ResourceManager.GetString("Top_Web", resourceCulture);
            }
        }

        public static string Trapeze_Section_Forces {
            get {
                return ResourceManager.GetString("Trapeze_Section_Forces", resourceCulture);
            }
        }

        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }

        public static string Values {
            get {
                return ResourceManager.GetString("Values", resourceCulture);
            }
        }

        public static string Web_Compression {
            get {
                return ResourceManager.GetString("Web_Compression", resourceCulture);
            }
        }

        public static string Web_Tension {
            get {
                return ResourceManager.GetString("Web_Tension", resourceCulture);
            }
        }

        public static string Web_Tension_Web {
            get {
                return ResourceManager.GetString("Web_Tension_Web", resourceCulture);
            }
        }

        public static string Weight_ {
            get {
                return ResourceManager.GetString("Weight_", resourceCulture);
            }
        }

        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }

        public static string WindP {
            get {
                return ResourceManager.GetString("WindP", resourceCulture);
            }
        }

        public static string WindPress {
            get {
                return ResourceManager.GetString("WindPress", resourceCulture);
            }
        }

        public static string WindU {
            get {
                return ResourceManager.GetString("WindU", resourceCulture);
            }
        }

        public static string WindZones {
            get {
                return ResourceManager.GetString("WindZones", resourceCulture);
            }
        }

        public static string WindZones1 {
            get {
                return ResourceManager.GetString("WindZones1", resourceCulture);
            }
        }

        public static string WindZones11 {
            get {
                return ResourceManager.GetString("WindZones11", resourceCulture);
            }
        }

        public static string Zone {
            get {
                return ResourceManager.GetString("Zone", resourceCulture);
            }
        }

        public static string Bucking_factor1Format {
            get {
                return ResourceManager.GetString("Bucking_factor1Format", resourceCulture);
            }
        }

        public static string Bucking_factorFormat {
            get {
                return ResourceManager.GetString("Bucking_factorFormat", resourceCulture);
            }
        }

        public static string CalculationSettingsHeaderId {
            get {
                return ResourceManager.GetString("CalculationSettingsHeaderId", resourceCulture);
            }
        }

        public static string Cell {
            get {
                return ResourceManager.GetString("Cell", resourceCulture);
            }
        }

        public static string CloseParenthesis {
            get {
                return ResourceManager.GetString("CloseParenthesis", resourceCulture);
            }
        }

        public static string Deflection2chars {
            get {
                return ResourceManager.GetString("Deflection2chars", resourceCulture);
            }
        }

        public static string EmptyColTag {
            get {
                return ResourceManager.GetString("EmptyColTag", resourceCulture);
            }
        }

        public static string ForceFormat {
            get {
                return ResourceManager.GetString("ForceFormat", resourceCulture);
            }
        }

        public static string Format3QuoteAtr {
            get {
                return ResourceManager.GetString("Format3QuoteAtr", resourceCulture);
            }
        }

        public static string FormatDelimiter {
            get {
                return ResourceManager.GetString("FormatDelimiter", resourceCulture);
            }
        }

        public static string FormatTableRColEnd2 {
            get {
                return ResourceManager.GetString("FormatTableRColEnd2", resourceCulture);
            }
        }

        public static string HyphenSeparator {
            get {
                return ResourceManager.GetString("HyphenSeparator", resourceCulture);
            }
        }

        public static string ImgWidth {
            get {
                return ResourceManager.GetString("ImgWidth", resourceCulture);
            }
        }

        public static string JoinString {
            get {
                return ResourceManager.GetString("JoinString", resourceCulture);
            }
        }

        public static string NormalForceFormat {
            get {
                return ResourceManager.GetString("NormalForceFormat", resourceCulture);
            }
        }

        public static string OneNumTag {
            get {
                return ResourceManager.GetString("OneNumTag", resourceCulture);
            }
        }

        public static string OpenParenthesis {
            get {
                return ResourceManager.GetString("OpenParenthesis", resourceCulture);
            }
        }

        public static string Purlin_main_titleFormat {
            get {
                return ResourceManager.GetString("Purlin_main_titleFormat", resourceCulture);
            }
        }

        public static string PxDeflectionDivisor {
            get {
                return ResourceManager.GetString("PxDeflectionDivisor", resourceCulture);
            }
        }

        public static string StringTwoWordsWithSpace {
            get {
                return ResourceManager.GetString("StringTwoWordsWithSpace", resourceCulture);
            }
        }

        public static string TableBreakLine {
            get {
                return ResourceManager.GetString("TableBreakLine", resourceCulture);
            }
        }

        public static string TwoNumTag {
            get {
                return ResourceManager.GetString("TwoNumTag", resourceCulture);
            }
        }

        public static string cThree {
            get {
                return ResourceManager.GetString("cThree", resourceCulture);
            }
        }

        public static string tabTableBorderWidthAuto {
            get {
                return ResourceManager.GetString("tabTableBorderWidthAuto", resourceCulture);
            }
        }

        public static string tbWindZones {
            get {
                return ResourceManager.GetString("tbWindZones", resourceCulture);
            }
        }

        public static string wL350Format {
            get {
                return ResourceManager.GetString("wL350Format", resourceCulture);
            }
        }

        public static string TabPurlins {
            get {
                return ResourceManager.GetString("TabPurlins", resourceCulture);
            }
        }

        public static string ReinforceCCShort {
            get {
                return ResourceManager.GetString("ReinforceCCShort", resourceCulture);
            }
        }

        public static string MainTabsFile {
            get {
                return ResourceManager.GetString("MainTabsFile", resourceCulture);
            }
        }

        public static string EVENT_ACTION_WIND_UPDATE_MASTER {
            get {
                return ResourceManager.GetString("EVENT_ACTION_WIND_UPDATE_MASTER", resourceCulture);
            }
        }

        public static string EVENT_ACTION_SELECT_ITEMC {
            get {
                return ResourceManager.GetString("EVENT_ACTION_SELECT_ITEMC", resourceCulture);
            }
        }

        public static string MESSAGE_WIND_NOT_CALC {
            get {
                return ResourceManager.GetString("MESSAGE_WIND_NOT_CALC", resourceCulture);
            }
        }

        public static string COMMON_Eaves_purlin_label {
            get {
                return ResourceManager.GetString("COMMON_Eaves_purlin_label", resourceCulture);
            }
        }

        public static string BinoStatica {
            get {
                return ResourceManager.GetString("BinoStatica", resourceCulture);
            }
        }
    }
}
