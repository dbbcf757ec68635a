/*
 * Collects end forces of connected members from FEM results. For each connector id in the analysis
 * model's map, it reads six result values per listed member at the member's last section, using an
 * envelope description. It stores one six-value array per member under that id. A missing model or
 * map leaves the output dictionary untouched.
 */
using System;
using System.Collections.Generic;
using AnalysisModel;
using CI.DataModel;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using CI.StructModel.Loading;
using CI.StructModel.Structure;

namespace SyneLin.ResultsConnection
{
    public static class ResultsBeamDataCreator
    {
        public static void BeamEndForces(IAnalysisModel analysisModel, IDictionary<int, IMember1D> members,
           IResultsData results, IFemResultsProvider reader, IDictionary<int, IList<float[]>> memEndFroces)
        {
            if (analysisModel == null || analysisModel.MapConnectorElement == null)
                return;

            foreach (KeyValuePair<int, IList<int>> pair in analysisModel.MapConnectorElement)
            {
                int id = pair.Key;
                IList<float[]> memberForces = new List<float[]>();
                foreach (int currentItemIndex in pair.Value)
                {
                    float[] forces = new float[6];

                    for (int i = 0; i < 6; i++)
                        forces[i] = 0;

                    // The member indices in the map must be keys of members, or the indexer
                    // throws.
                    IModelItem memb = members[currentItemIndex];
                    int numSection = reader.GetNumSection(memb);
                    FEMIdent ident = new FEMIdent(true, 0);
#pragma warning disable 168
                    int indE = numSection - 1;
#pragma warning restore 168
                    IIdentSection identSection = null;
                    double x = 0;
                    // Inx is numSection - 1, the last section; with 5 sections it reads
                    // section 4.
                    ident.Inx = indE;
                    reader.GetDx(results.ResultsSettings.TypeResults, memb, ident, ref identSection);
                    CombiDescription description = new CombiDescription(1)
                    {
                        DescriptionType = CombiDescriptionType.Envelope
                    };
                    float[] vals = null;
                    // vals must hold at least six values; index 0 goes through SetValue and
                    // indices 1 to 5 are copied directly.
                    reader.GetResultsVal(results.ResultsSettings.TypeResults, memb, ident, x, ref description, out vals);
                    float magnitude = results.ResultsSettings.ActResultsProp.magnitude;

                    // Since forces starts at zeros, SetValue copies vals[0] unless it is zero, so
                    // forces[0] ends equal to vals[0] either way.
                    SetValue(ref forces, vals, 0);
                    forces[1] = vals[1];
                    forces[2] = vals[2];
                    forces[3] = vals[3];
                    forces[4] = vals[4];
                    forces[5] = vals[5];
                    memberForces.Add(forces);
                }

                // Add throws if the output dictionary already holds this id.
                memEndFroces.Add(id, memberForces);
            }
        }

        /// <summary>
        /// Overwrites boltVal[i] only when values[i] is larger in magnitude, so repeated calls keep
        /// the peak absolute value with its sign.
        /// </summary>
        private static void SetValue(ref float[] boltVal, float[] values, int i)
        {
            if (Math.Abs(boltVal[i]) < Math.Abs(values[i]))
            {
                boltVal[i] = values[i];
            }
        }
    }
}
