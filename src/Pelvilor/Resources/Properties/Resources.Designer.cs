namespace Pelvilor.Resources.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Pelvilor.Resources.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _1_UHELNIK_JEDNOSTRANNY_JEDNODUCHY {
            get {
                object obj = ResourceManager.GetObject("_1_UHELNIK_JEDNOSTRANNY_JEDNODUCHY", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _10_UHELNIK_JEDNOSTRANNY_ZDVOJENY_NOTCH {
            get {
                object obj = ResourceManager.GetObject("_10_UHELNIK_JEDNOSTRANNY_ZDVOJENY_NOTCH", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _11_UHELNIK_OBOUSTRANNY_ZDVOJENY {
            get {
                object obj = ResourceManager.GetObject("_11_UHELNIK_OBOUSTRANNY_ZDVOJENY", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _12_UHELNIK_OBOUSTRANNY_ZDVOJENY_NOTCH {
            get {
                object obj = ResourceManager.GetObject("_12_UHELNIK_OBOUSTRANNY_ZDVOJENY_NOTCH", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _13_TC_JEDNOSTRANNY_ZDVOJENY {
            get {
                object obj = ResourceManager.GetObject("_13_TC_JEDNOSTRANNY_ZDVOJENY", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _14_TC_JEDNOSTRANNY_ZDVOJENY_NOTCH {
            get {
                object obj = ResourceManager.GetObject("_14_TC_JEDNOSTRANNY_ZDVOJENY_NOTCH", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _15_TC_OBOUSTRANNY_ZDVOJENY {
            get {
                object obj = ResourceManager.GetObject("_15_TC_OBOUSTRANNY_ZDVOJENY", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _16_TC_OBOUSTRANNY_ZDVOJENY_NOTCH {
            get {
                object obj = ResourceManager.GetObject("_16_TC_OBOUSTRANNY_ZDVOJENY_NOTCH", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _2_UHELNIK_JEDNOSTRANNY_JEDNODUCHY_NOTCH {
            get {
                object obj = ResourceManager.GetObject("_2_UHELNIK_JEDNOSTRANNY_JEDNODUCHY_NOTCH", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _3_UHELNIK_JEDNOSTRANNY_JEDNODUCHY_OBRACENY {
            get {
                object obj = ResourceManager.GetObject("_3_UHELNIK_JEDNOSTRANNY_JEDNODUCHY_OBRACENY", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _4_UHELNIK_OBOUSTRANNY_JEDNODUCHY {
            get {
                object obj = ResourceManager.GetObject("_4_UHELNIK_OBOUSTRANNY_JEDNODUCHY", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _5_TC_JEDNOSTRANNY_STANDARD {
            get {
                object obj = ResourceManager.GetObject("_5_TC_JEDNOSTRANNY_STANDARD", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _6_TC_JEDNOSTRANNY_NOTCH {
            get {
                object obj = ResourceManager.GetObject("_6_TC_JEDNOSTRANNY_NOTCH", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _7_TC_JEDNOSTRANNY_OBRACENY {
            get {
                object obj = ResourceManager.GetObject("_7_TC_JEDNOSTRANNY_OBRACENY", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _8_TC_OBOUSTRANNY {
            get {
                object obj = ResourceManager.GetObject("_8_TC_OBOUSTRANNY", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap _9_UHELNIK_JEDNOSTRANNY_ZDVOJENY {
            get {
                object obj = ResourceManager.GetObject("_9_UHELNIK_JEDNOSTRANNY_ZDVOJENY", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Address {
            get {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Analysis {
            get {
                return ResourceManager.GetString("Analysis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Anglesection {
            get {
                return ResourceManager.GetString("Anglesection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string AngleSectionPlateThickness {
            get {
                return ResourceManager.GetString("AngleSectionPlateThickness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Area {
            get {
                return ResourceManager.GetString("Area", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Argentina {
            get {
                return ResourceManager.GetString("Argentina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Austria {
            get {
                return ResourceManager.GetString("Austria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BayFirst {
            get {
                return ResourceManager.GetString("BayFirst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BaySecond {
            get {
                return ResourceManager.GetString("BaySecond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Beam {
            get {
                return ResourceManager.GetString("Beam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BeamSpan {
            get {
                return ResourceManager.GetString("BeamSpan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BeamsResults {
            get {
                return ResourceManager.GetString("BeamsResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BladeThickness {
            get {
                return ResourceManager.GetString("BladeThickness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BoltGrade {
            get {
                return ResourceManager.GetString("BoltGrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BoltName {
            get {
                return ResourceManager.GetString("BoltName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BoltResistance {
            get {
                return ResourceManager.GetString("BoltResistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BothSides {
            get {
                return ResourceManager.GetString("BothSides", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BothSidesStructure {
            get {
                return ResourceManager.GetString("BothSidesStructure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Bracing {
            get {
                return ResourceManager.GetString("Bracing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Brazil {
            get {
                return ResourceManager.GetString("Brazil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BreakCalculationTT {
            get {
                return ResourceManager.GetString("BreakCalculationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BuildingSite {
            get {
                return ResourceManager.GetString("BuildingSite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string BuildingStructModel {
            get {
                return ResourceManager.GetString("BuildingStructModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string C1Description {
            get {
                return ResourceManager.GetString("C1Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string C2Description {
            get {
                return ResourceManager.GetString("C2Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string C3Description {
            get {
                return ResourceManager.GetString("C3Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string C4Description {
            get {
                return ResourceManager.GetString("C4Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string C5Description {
            get {
                return ResourceManager.GetString("C5Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string C6Description {
            get {
                return ResourceManager.GetString("C6Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string C7Description {
            get {
                return ResourceManager.GetString("C7Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_BendShearNormalForceCapacity {
            get {
                return ResourceManager.GetString("CA_BendShearNormalForceCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_BucklingCapacityCendingLTB {
            get {
                return ResourceManager.GetString("CA_BucklingCapacityCendingLTB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_BucklingCapacityPressedFlange {
            get {
                return ResourceManager.GetString("CA_BucklingCapacityPressedFlange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_CalculatingLoads {
            get {
                return ResourceManager.GetString("CA_CalculatingLoads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_Cant {
            get {
                return ResourceManager.GetString("CA_Cant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_CantLength {
            get {
                return ResourceManager.GetString("CA_CantLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_CantStabilityNonRestrainedTT {
            get {
                return ResourceManager.GetString("CA_CantStabilityNonRestrainedTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_CantStabilityProfile1LTT {
            get {
                return ResourceManager.GetString("CA_CantStabilityProfile1LTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_CantStabilityProfile2LTT {
            get {
                return ResourceManager.GetString("CA_CantStabilityProfile2LTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_CantStabilityProfileUTT {
            get {
                return ResourceManager.GetString("CA_CantStabilityProfileUTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_CantStabilityRestriction {
            get {
                return ResourceManager.GetString("CA_CantStabilityRestriction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_CantStabilityRestrictionTT {
            get {
                return ResourceManager.GetString("CA_CantStabilityRestrictionTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_CharakteristicLoads {
            get {
                return ResourceManager.GetString("CA_CharakteristicLoads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_ComplexCapacity {
            get {
                return ResourceManager.GetString("CA_ComplexCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_ConnectorProfile {
            get {
                return ResourceManager.GetString("CA_ConnectorProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_DeflectionLimitCant {
            get {
                return ResourceManager.GetString("CA_DeflectionLimitCant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_DeflectionLimitCantTT {
            get {
                return ResourceManager.GetString("CA_DeflectionLimitCantTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_DeflectionLimitSpan {
            get {
                return ResourceManager.GetString("CA_DeflectionLimitSpan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_DeflectionLimitSpanTT {
            get {
                return ResourceManager.GetString("CA_DeflectionLimitSpanTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_DesignedProfile {
            get {
                return ResourceManager.GetString("CA_DesignedProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_DesignedProfileSecondSpan {
            get {
                return ResourceManager.GetString("CA_DesignedProfileSecondSpan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_ErrMessageSelsalixNotSuitable {
            get {
                return ResourceManager.GetString("CA_ErrMessageSelsalixNotSuitable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_GeometryOfCantilever {
            get {
                return ResourceManager.GetString("CA_GeometryOfCantilever", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_GeometryOfCantileverAndLoads {
            get {
                return ResourceManager.GetString("CA_GeometryOfCantileverAndLoads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_InteractionLoad {
            get {
                return ResourceManager.GetString("CA_InteractionLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_LengthOfReinfor {
            get {
                return ResourceManager.GetString("CA_LengthOfReinfor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_LoadSituation {
            get {
                return ResourceManager.GetString("CA_LoadSituation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_PointForceCant {
            get {
                return ResourceManager.GetString("CA_PointForceCant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_PressBendingCapacity {
            get {
                return ResourceManager.GetString("CA_PressBendingCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_ProfileSecondSpan {
            get {
                return ResourceManager.GetString("CA_ProfileSecondSpan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_ProfileSecondSpanTT {
            get {
                return ResourceManager.GetString("CA_ProfileSecondSpanTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_ReferenceHeight {
            get {
                return ResourceManager.GetString("CA_ReferenceHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_ReferenceHeightTT {
            get {
                return ResourceManager.GetString("CA_ReferenceHeightTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_ReinforcementFull {
            get {
                return ResourceManager.GetString("CA_ReinforcementFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_ReinforcementNone {
            get {
                return ResourceManager.GetString("CA_ReinforcementNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_ReinforcementThird {
            get {
                return ResourceManager.GetString("CA_ReinforcementThird", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_ShearCapacity {
            get {
                return ResourceManager.GetString("CA_ShearCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_SnowAccumulationLengthTT {
            get {
                return ResourceManager.GetString("CA_SnowAccumulationLengthTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_SnowAccumulationTT {
            get {
                return ResourceManager.GetString("CA_SnowAccumulationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_SnowLoadTT {
            get {
                return ResourceManager.GetString("CA_SnowLoadTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_Span {
            get {
                return ResourceManager.GetString("CA_Span", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_SpanLength {
            get {
                return ResourceManager.GetString("CA_SpanLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_SpanLengthTT {
            get {
                return ResourceManager.GetString("CA_SpanLengthTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_Struts1Bay {
            get {
                return ResourceManager.GetString("CA_Struts1Bay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_Struts1BayTT {
            get {
                return ResourceManager.GetString("CA_Struts1BayTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_Struts2Bay {
            get {
                return ResourceManager.GetString("CA_Struts2Bay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_Struts2BayTT {
            get {
                return ResourceManager.GetString("CA_Struts2BayTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_StrutsCant {
            get {
                return ResourceManager.GetString("CA_StrutsCant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_StrutsCantTT {
            get {
                return ResourceManager.GetString("CA_StrutsCantTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_StrutsTT {
            get {
                return ResourceManager.GetString("CA_StrutsTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_StrutsType {
            get {
                return ResourceManager.GetString("CA_StrutsType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_System {
            get {
                return ResourceManager.GetString("CA_System", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_Type {
            get {
                return ResourceManager.GetString("CA_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_WindLoad {
            get {
                return ResourceManager.GetString("CA_WindLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_WindLoadEndBayLengthTT {
            get {
                return ResourceManager.GetString("CA_WindLoadEndBayLengthTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_WindLoadEndBayTT {
            get {
                return ResourceManager.GetString("CA_WindLoadEndBayTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CA_WindLoadTT {
            get {
                return ResourceManager.GetString("CA_WindLoadTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Calculate {
            get {
                return ResourceManager.GetString("Calculate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CalculatingBay {
            get {
                return ResourceManager.GetString("CalculatingBay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CalculatingConnection {
            get {
                return ResourceManager.GetString("CalculatingConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CalculatingFEM {
            get {
                return ResourceManager.GetString("CalculatingFEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CalculationInterrupted {
            get {
                return ResourceManager.GetString("CalculationInterrupted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CalculationSuccessfullyDone {
            get {
                return ResourceManager.GetString("CalculationSuccessfullyDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CancelBreak {
            get {
                return ResourceManager.GetString("CancelBreak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Cantilever {
            get {
                return ResourceManager.GetString("Cantilever", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_GeometryData {
            get {
                return ResourceManager.GetString("CAR_GeometryData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_InteractionLoad {
            get {
                return ResourceManager.GetString("CAR_InteractionLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_LoadData {
            get {
                return ResourceManager.GetString("CAR_LoadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_LoadSituationUdp {
            get {
                return ResourceManager.GetString("CAR_LoadSituationUdp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_LoadSituationWupl {
            get {
                return ResourceManager.GetString("CAR_LoadSituationWupl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_Note3 {
            get {
                return ResourceManager.GetString("CAR_Note3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_ReportHeader {
            get {
                return ResourceManager.GetString("CAR_ReportHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_ReportHeaderBUTT {
            get {
                return ResourceManager.GetString("CAR_ReportHeaderBUTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_ReportHeaderHEB {
            get {
                return ResourceManager.GetString("CAR_ReportHeaderHEB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_ReportHeaderMETLAB {
            get {
                return ResourceManager.GetString("CAR_ReportHeaderMETLAB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_ReportHeaderSLEEVED {
            get {
                return ResourceManager.GetString("CAR_ReportHeaderSLEEVED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_ResultsChapterHeader {
            get {
                return ResourceManager.GetString("CAR_ResultsChapterHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CAR_TotalUtilization {
            get {
                return ResourceManager.GetString("CAR_TotalUtilization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Case1 {
            get {
                return ResourceManager.GetString("Case1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Case2 {
            get {
                return ResourceManager.GetString("Case2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CEN {
            get {
                return ResourceManager.GetString("CEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CheckType {
            get {
                return ResourceManager.GetString("CheckType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ColumnProfile {
            get {
                return ResourceManager.GetString("ColumnProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_Accidental {
            get {
                return ResourceManager.GetString("COMBI_Accidental", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_AddCombinationTT {
            get {
                return ResourceManager.GetString("COMBI_AddCombinationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_AddNewLoadCase {
            get {
                return ResourceManager.GetString("COMBI_AddNewLoadCase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_Altitude {
            get {
                return ResourceManager.GetString("COMBI_Altitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_Altitudemnm {
            get {
                return ResourceManager.GetString("COMBI_Altitudemnm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_AltitudeTT {
            get {
                return ResourceManager.GetString("COMBI_AltitudeTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_CoeffCombination {
            get {
                return ResourceManager.GetString("COMBI_CoeffCombination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_CoeffCombinationTT {
            get {
                return ResourceManager.GetString("COMBI_CoeffCombinationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_CoeffWillBeChanged {
            get {
                return ResourceManager.GetString("COMBI_CoeffWillBeChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_CombinationVersion {
            get {
                return ResourceManager.GetString("COMBI_CombinationVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_CopyCombinationTT {
            get {
                return ResourceManager.GetString("COMBI_CopyCombinationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_Default {
            get {
                return ResourceManager.GetString("COMBI_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_DeleteCombinationTT {
            get {
                return ResourceManager.GetString("COMBI_DeleteCombinationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_DeleteLoadcaseFromCombinationTT {
            get {
                return ResourceManager.GetString("COMBI_DeleteLoadcaseFromCombinationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_EvaluatedFor {
            get {
                return ResourceManager.GetString("COMBI_EvaluatedFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_Fire {
            get {
                return ResourceManager.GetString("COMBI_Fire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_GammaCombinationTT {
            get {
                return ResourceManager.GetString("COMBI_GammaCombinationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_ImportTemplateTT {
            get {
                return ResourceManager.GetString("COMBI_ImportTemplateTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_InfoTT {
            get {
                return ResourceManager.GetString("COMBI_InfoTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_LoadCasesTable {
            get {
                return ResourceManager.GetString("COMBI_LoadCasesTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_Oznaceni {
            get {
                return ResourceManager.GetString("COMBI_Oznaceni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_ReadedTemplate {
            get {
                return ResourceManager.GetString("COMBI_ReadedTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_SetCombiAsDefault {
            get {
                return ResourceManager.GetString("COMBI_SetCombiAsDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_SetCombiAsDefaultGlobal {
            get {
                return ResourceManager.GetString("COMBI_SetCombiAsDefaultGlobal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_Snow {
            get {
                return ResourceManager.GetString("COMBI_Snow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_SRToEaves {
            get {
                return ResourceManager.GetString("COMBI_SRToEaves", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_UseCombinationTT {
            get {
                return ResourceManager.GetString("COMBI_UseCombinationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_UseDefaultCombi {
            get {
                return ResourceManager.GetString("COMBI_UseDefaultCombi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_User {
            get {
                return ResourceManager.GetString("COMBI_User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string COMBI_UserCombinationUsed {
            get {
                return ResourceManager.GetString("COMBI_UserCombinationUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CombinationCodeFormulaBr {
            get {
                return ResourceManager.GetString("CombinationCodeFormulaBr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CombinationCodeFormulaCEN {
            get {
                return ResourceManager.GetString("CombinationCodeFormulaCEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CombinationCodeFormulaCz {
            get {
                return ResourceManager.GetString("CombinationCodeFormulaCz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CombinationCodeFormulaPl {
            get {
                return ResourceManager.GetString("CombinationCodeFormulaPl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CombinationCodeFormulaSk {
            get {
                return ResourceManager.GetString("CombinationCodeFormulaSk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CombinationInput {
            get {
                return ResourceManager.GetString("CombinationInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CombinationReportView {
            get {
                return ResourceManager.GetString("CombinationReportView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Combinations {
            get {
                return ResourceManager.GetString("Combinations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CombinationShortName {
            get {
                return ResourceManager.GetString("CombinationShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CombiSettings {
            get {
                return ResourceManager.GetString("CombiSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CombLocEffects {
            get {
                return ResourceManager.GetString("CombLocEffects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Company {
            get {
                return ResourceManager.GetString("Company", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Compliant {
            get {
                return ResourceManager.GetString("Compliant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Con041 {
            get {
                object obj = ResourceManager.GetObject("Con041", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ConcentratedLoads {
            get {
                return ResourceManager.GetString("ConcentratedLoads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ConnectingPlate {
            get {
                return ResourceManager.GetString("ConnectingPlate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Connection {
            get {
                return ResourceManager.GetString("Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Connections {
            get {
                return ResourceManager.GetString("Connections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ConnectionType {
            get {
                return ResourceManager.GetString("ConnectionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ConnStrainTT {
            get {
                return ResourceManager.GetString("ConnStrainTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ConnStressTT {
            get {
                return ResourceManager.GetString("ConnStressTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ConsiderLocalEffects {
            get {
                return ResourceManager.GetString("ConsiderLocalEffects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Construction {
            get {
                return ResourceManager.GetString("Construction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CountryCode {
            get {
                return ResourceManager.GetString("CountryCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Created {
            get {
                return ResourceManager.GetString("Created", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CreatingDataForChecks {
            get {
                return ResourceManager.GetString("CreatingDataForChecks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string CrossSections {
            get {
                return ResourceManager.GetString("CrossSections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Czech {
            get {
                return ResourceManager.GetString("Czech", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Dead {
            get {
                return ResourceManager.GetString("Dead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DeadLoad {
            get {
                return ResourceManager.GetString("DeadLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DesignBiaxialBending {
            get {
                return ResourceManager.GetString("DesignBiaxialBending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DesignData {
            get {
                return ResourceManager.GetString("DesignData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DesignEavesPurlin {
            get {
                return ResourceManager.GetString("DesignEavesPurlin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DesignEavesPurlinTT {
            get {
                return ResourceManager.GetString("DesignEavesPurlinTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DesignLoads {
            get {
                return ResourceManager.GetString("DesignLoads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DesignRules {
            get {
                return ResourceManager.GetString("DesignRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DesignSameSpan {
            get {
                return ResourceManager.GetString("DesignSameSpan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DesignValue {
            get {
                return ResourceManager.GetString("DesignValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DesignVariableSpan {
            get {
                return ResourceManager.GetString("DesignVariableSpan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Detail_spoje {
            get {
                return ResourceManager.GetString("Detail spoje", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DetailOfBeamConnection {
            get {
                return ResourceManager.GetString("DetailOfBeamConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Diameter {
            get {
                return ResourceManager.GetString("Diameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DifferentCountryCodeButtonContinue {
            get {
                return ResourceManager.GetString("DifferentCountryCodeButtonContinue", resourceCulture);
            }
        }
    }
}
