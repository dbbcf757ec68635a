/*
 * Plain data holders for a critical load combination. Each CombinationCritical carries its ids,
 * formula, type, load situation and deflection direction, plus a list of LoadCaseCalc entries that
 * pair a load-case type with its coefficient. ProfileResult keeps one of these for each of
 * download, uplift and SLS.
 */
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using System.Collections.Generic;
using System.Diagnostics;

namespace Pelvilor.CalcController.Checks
{
    /// <summary>
    /// <see cref="LoadCaseCalc"/>
    /// </summary>
    [DebuggerDisplay("{TypeOfLoadCase} {Coeff}")]
    public class LoadCaseCalc
    {
        public TypeOfLoadCase TypeOfLoadCase { get; set; }
        public double Coeff { get; set; }  
    }

    /// <summary>
    /// <see cref="CombinationCritical"/>
    /// </summary>
    [DebuggerDisplay("{Description}")]
    public class CombinationCritical
    {
        public int Id { get; set; }
        public int Index { get; set; }
        public string Name { get; set; }
        public CombinationFormula CombinationFormula { get; set; }
        public CombinationType CombinationType { get; set; }
        public LoadSituationType LoadSituation { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until a list is assigned.
        /// </summary>
        public List<LoadCaseCalc> LoadCase { get; set; }
        public string Description { get; set; }
        public DeflectionDirection DeflectionDirection { get; set; }
    }
}
