namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// The names the report tables' columns are registered under: the results' property a column
    /// shows, or the resource key of its header.
    /// </summary>
    public static class ColNames
    {
        public const string Aeff = "Aeff";

        public const string Aeff2 = "Aeff2";

        public const string Aeff_IS = "Aeff_IS";

        public const string AverageStress = "AverageStress";

        public const string BoltAssemblyName = "BoltAssemblyName";

        public const string BoltBearingResistance = "BoltBearingResistance";

        public const string BoltBearingResistanceIS = "BoltBearingResistanceIS";

        public const string BoltPreloadedForce = "BoltPreloadedForce";

        public const string BoltShearForce = "BoltShearForce";

        public const string BoltShearResistance = "BoltShearResistance";

        public const string BoltShearResistanceIS = "BoltShearResistanceIS";

        public const string BoltTensionForce = "BoltTensionForce";

        public const string BoltTensionResistance = "BoltTensionResistance";

        public const string BoltTensionResistanceIS = "BoltTensionResistanceIS";

        public const string CheckStatus = "CheckStatus";

        public const string CompForce = "CompForce";

        public const string Concrete = "Concrete";

        public const string ConcreteGrade = "ConcreteGrade";

        public const string CrtBearResW_IS = "CrtBearResW_IS";

        public const string CrtBearingStrength = "CrtBearingStrength";

        public const string Detailing = "Detailing";

        public const string EffAreaOffset = "EffAreaOffset";

        public const string FactShearForceIS = "FactShearForceIS";

        public const string FactTensForceIS = "FactTensForceIS";

        public const string FireTemperature = "FireTemperature";

        public const string FrictionCoefficientPboltIS = "FrictionCoefficientPboltIS";

        public const string GradeCaption = "GradeCaption";

        public const string InteractionTensionShear = "InteractionTensionShear";

        public const string Item = "Item";

        public const string LoadCase = "LoadCase";

        public const string Loads = "Loads";

        public const string Name = "Name";

        public const string Nsd = "Nsd";

        public const string OffsetC_IS = "OffsetC_IS";

        public const string PreloadedForceIS = "PreloadedForceIS";

        public const string ShapeCaption = "ShapeCaption";

        public const string SigmaC_IS = "SigmaC_IS";

        public const string SlipResistanceCoeff = "SlipResistanceCoeff";

        public const string Status = "Status";

        public const string UnityCheckShear = "UnityCheckShear";

        public const string UnityCheckShearMax = "UnityCheckShearMax";

        public const string UnityCheckStress = "UnityCheckStress";

        public const string UnityCheckTension = "UnityCheckTension";

        public const string Utilization = "Utilization";

        public const string UtilizationShear = "UtilizationShear";

        public const string UtilizationTens = "UtilizationTens";

        public const string UtilizationTensShearIS = "UtilizationTensShearIS";
    }
}
