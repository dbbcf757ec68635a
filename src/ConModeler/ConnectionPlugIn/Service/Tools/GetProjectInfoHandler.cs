/*
 * Produces label–value pairs that describe a connection project's design code and analysis
 * settings from its stored header data. GetResponse builds each value through private helpers that
 * map enum values to resource strings, and adds the load-effects row only for stiffness analysis.
 */
using System;
using System.Collections.Generic;
using CI.Common;
using ConModeler.ConnectionPlugIn.Service.Tools; 
using ConModeler.Properties;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    public class GetProjectInfoHandler
    {
        /// <summary>
        /// The rows come in a fixed order: design code, analysis type, then for stiffness analysis
        /// whether equilibrium is checked. Example: eStress gives two rows and eStiffness gives
        /// three.
        /// </summary>
        public List<Tuple<string, string>> GetResponse(IConnItemPersitence data)
        {
            List<Tuple<string, string>> result = new List<Tuple<string, string>>();
            result.Add(new Tuple<string, string>(Resources.DesignCode, this.GetCodeName(data.DataWs.HeaderData.DesignCode, data.DataWs.HeaderData.DesignSubcode)));
            result.Add(new Tuple<string, string>(Resources.Analysis, this.GetAnalysisType(data.DataWs.HeaderData.AnalysisCheck)));
            if (data.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStiffness)
            {
                result.Add(new Tuple<string, string>(Resources.LoadEffects, data.DataWs.HeaderData.CheckEquilibrium ? Resources.EquilibriumYes : Resources.EquilibriumNO));
            }

            return result;
        }

        

        /// <summary>
        /// Unlisted analysis types give an empty string. The fatigue text comes from the shared
        /// translation resources, not from this assembly's Resources.
        /// </summary>
        private string GetAnalysisType(ConnectionHeaderData.AnalysisCheckType analysisType)
        {
            switch (analysisType)
            {
                case ConnectionHeaderData.AnalysisCheckType.eStiffness:
                    return Resources.AnalysisType_Stiffness;
                case ConnectionHeaderData.AnalysisCheckType.eStress:
                    return Resources.AnalysisType_StresStrain;
                case ConnectionHeaderData.AnalysisCheckType.eMaxCapacity:
                    return Resources.AnalysisType_MaxCapacity;
                case ConnectionHeaderData.AnalysisCheckType.eTotalCapacity:
                    return Resources.AnalysisType_TotalCapacity;
                case ConnectionHeaderData.AnalysisCheckType.eFatigue:
                    return PrideZa.Translation.Resources.ProjectData_EC2_CodeENDescriptionControl_fatigue;
                case ConnectionHeaderData.AnalysisCheckType.eFireResistance:
                    return Resources.AnalysisType_FireResistance;
                case ConnectionHeaderData.AnalysisCheckType.eHorizontalTying:
                    return Resources.AnalysisType_HorizontalTying;
                default:
                    return string.Empty;
            }
        }

        private string GetWeldEvaluation(WeldEvaluation weldEvaluation)
        {
            switch (weldEvaluation)
            {
                case WeldEvaluation.ApplyPlasticWeldElements:
                    return Resources.ApplyPlasticWeldElements;
                case WeldEvaluation.MaxFeMisElement:
                    return Resources.MaxForceElement + "\n(" + Resources.ApplyPlasticWeldElements + "\n" + Resources.PlasticRecommended + ")";
                case WeldEvaluation.FeResultingElement:
                    return Resources.ForceResultant + "\n(" + Resources.ApplyPlasticWeldElements + "\n" + Resources.PlasticRecommended + ")";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The name comes from the CodeType extension with the subcode. Canadian steel also gets "
        /// - S16" appended, so a name X becomes "X - S16".
        /// </summary>
        private string GetCodeName(CodeType designCode, AmericanSubcode designSubcode)
        {
            string design = designCode.GetCodeName(designSubcode);
            if (designCode == CodeType.eSteel_CSA_Canada)
            {
                design += " - S16";
            }

            return design;
        }
    }
}
