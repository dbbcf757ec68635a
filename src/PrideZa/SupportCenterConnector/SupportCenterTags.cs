/*
 * Keeps a fixed catalogue of support center tags as static read-only properties, and lets callers
 * fetch one of the specific tags by its property name. Each property is set up once, when the
 * class is first used, with a product, label, category or specific tag instance. Every later read
 * of a property returns that same instance. GetSpecificTagByName finds a property through
 * reflection, reads its value, and returns it only when the tag's Type is Specific; otherwise it
 * throws ArgumentException. Because the lookup searches this class's public static properties, the
 * C# property names act as the lookup keys, so renaming a property changes the string callers must
 * pass.
 */
using System.Linq;

namespace PrideZa.SupportCenterConnector
{
    /// <summary>
    /// As a static class it cannot be instantiated, so all tags are shared static state for the
    /// whole process. The property initializers run in declaration order during type
    /// initialization, before the first member is reached. That includes a call to
    /// GetSpecificTagByName, which therefore always sees every property already filled. Each
    /// property has only a getter, so no caller can swap the instance a property refers to. Any
    /// public static property added here becomes visible to the reflection lookup below, so it must
    /// hold a SupportCenterTag for that method to behave.
    /// </summary>
    public static class SupportCenterTags
    {
        /// <summary>
        /// Resolves a tag from a property name in three steps: find a public static property with
        /// exactly that name, read its current value, then check that the tag's Type is Specific.
        /// The argument must match the C# property name, not the first string given to the tag's
        /// constructor. For specific tags the two are written identically, so either reading works.
        /// For other tags they differ: "Licensing" finds a property, while "licensing", the string
        /// inside it, does not. Both failures throw ArgumentException with the requested name in
        /// the message, so callers can tell an unknown name from a wrong kind only by the message
        /// text.
        /// </summary>
        public static SupportCenterTag GetSpecificTagByName(string tagName)
        {
            // Type.GetProperty with these flags searches only public static properties and matches
            // the name case-sensitively, because BindingFlags.IgnoreCase is not included. A null
            // tagName makes GetProperty throw ArgumentNullException before the checks below run.
            // An empty or unknown name returns null instead. Methods are not properties, so
            // passing "GetSpecificTagByName" itself finds nothing. Property names in one C# class
            // are unique, so at most one property can match.
            var tagProperty = typeof(SupportCenterTags).GetProperty(tagName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            // A null result means no property with that exact spelling exists. For example,
            // "ConLcsTooltip" resolves to a property, but "conlcstooltip" or "ConLcs" leave
            // tagProperty null and end here.
            if (tagProperty == null)
            {
                // Thrown for a name that does not match any property, including an empty string
                // and any difference in letter case.
                throw new System.ArgumentException($"Tag with the specified name {tagName} does not exist.");
            }

            // GetValue receives null as its target because the property is static and has no
            // instance to read from. Every property here is declared as SupportCenterTag, so the
            // as cast yields the stored instance unchanged. A public static property of some other
            // type would turn into null here, and the Type check on the next line would then throw
            // NullReferenceException. That is why new public static members of this class should
            // stay SupportCenterTag properties.
            var tag = tagProperty.GetValue(null) as SupportCenterTag;
            // This check separates specific tags from the product, label and category tags that
            // share the same property space. The property lookup alone would accept any of them.
            // Passing "Steel" or "TutorialCategory" finds a property, and whether the call then
            // fails depends only on the Type value that instance reports. Only an instance
            // reporting Specific gets past this line.
            if (tag.Type != SupportCenterTagType.Specific)
            {
                // Thrown when the name exists but its tag's Type is not Specific, so the message
                // differs from the unknown-name case above.
                throw new System.ArgumentException($"Tag with the specified name {tagName} is not a specific tag.");
            }

            // Returns the instance held by the property. Two calls with the same name give back
            // the same object that direct access to that property gives.
            return tag;
        }

        /// <summary>
        /// Product tags are built from a single lowercase string. The property name and the string
        /// differ in case, so reflection lookup and string matching elsewhere use different keys:
        /// "Steel" is the property, while "steel" is the value passed in.
        /// </summary>
        public static SupportCenterTag Licensing { get; } = new SupportCenterProductTag("licensing");
        public static SupportCenterTag Steel { get; } = new SupportCenterProductTag("steel");
        public static SupportCenterTag Concrete { get; } = new SupportCenterProductTag("concrete");

        /// <summary>
        /// Application label tags follow. The string passed to each constructor does not follow the
        /// property name. For example, Detail2DAppLabel holds "detail" while Detail3DAppLabel holds
        /// "detail_3d", so code that compares tag strings must use the string values written here.
        /// The property names cannot be used for that. The strings are passed exactly as written,
        /// including underscores and mixed suffixes, and nothing in this class normalizes them.
        /// </summary>
        public static SupportCenterTag ConnectionAppLabel { get; } = new SupportCenterLabelTag("connection");
        public static SupportCenterTag Detail2DAppLabel { get; } = new SupportCenterLabelTag("detail");
        public static SupportCenterTag Detail3DAppLabel { get; } = new SupportCenterLabelTag("detail_3d");
        public static SupportCenterTag CheckbotAppLabel { get; } = new SupportCenterLabelTag("checkbot");
        public static SupportCenterTag MemberAppLabel { get; } = new SupportCenterLabelTag("member");
        public static SupportCenterTag ViewerAppLabel { get; } = new SupportCenterLabelTag("viewer");
        public static SupportCenterTag RcsAppLabel { get; } = new SupportCenterLabelTag("rcs");
        /// <summary>
        /// The string here contains doubled and trailing underscores. It is passed unchanged, so
        /// any code comparing label strings has to reproduce it exactly.
        /// </summary>
        public static SupportCenterTag IomApiLabel { get; } = new SupportCenterLabelTag("idea_open_model__api_");
        public static SupportCenterTag FrameAppLabel { get; } = new SupportCenterLabelTag("frame_f7df2d5");
        public static SupportCenterTag BeamAppLabel { get; } = new SupportCenterLabelTag("beam");
        public static SupportCenterTag ColumnAppLabel { get; } = new SupportCenterLabelTag("column");
        public static SupportCenterTag TendonAppLabel { get; } = new SupportCenterLabelTag("tendon");

        /// <summary>
        /// Design code label tags. Several strings contain doubled and trailing underscores, such
        /// as "aci__usa_" or "is__india_". They are stored as written, so a maintainer adding a
        /// code label should copy the exact label string it must match rather than derive it from
        /// the property name.
        /// </summary>
        public static SupportCenterTag EurocodeCodeLabel { get; } = new SupportCenterLabelTag("eurocode");
        public static SupportCenterTag AiscCodeLabel { get; } = new SupportCenterLabelTag("aisc");
        public static SupportCenterTag AciCodeLabel { get; } = new SupportCenterLabelTag("aci__usa_");
        public static SupportCenterTag AuCodeLabel { get; } = new SupportCenterLabelTag("au");
        public static SupportCenterTag CiscCodeLabel { get; } = new SupportCenterLabelTag("cisc");
        public static SupportCenterTag IndiaCodeLabel { get; } = new SupportCenterLabelTag("is__india_");
        public static SupportCenterTag ChinaCodeLabel { get; } = new SupportCenterLabelTag("gb__china_");
        public static SupportCenterTag HonKongCodeLabel { get; } = new SupportCenterLabelTag("hkg__hong_kong_");
        public static SupportCenterTag SiaCodeLabel { get; } = new SupportCenterLabelTag("sia__switzerland_");
        public static SupportCenterTag SpCodeLabel { get; } = new SupportCenterLabelTag("sp_16__russia_");

        /// <summary>
        /// Label tags for external BIM link applications. As with the other labels, each property
        /// name is only the reflection key, and the lowercase string is the tag value. Some pairs
        /// differ noticeably in spelling or length. Renaming a property here leaves the label value
        /// unchanged, and editing the string leaves reflection lookups unchanged.
        /// </summary>
        public static SupportCenterTag AdvanceSteelBimLinkLabel { get; } = new SupportCenterLabelTag("advance_steel");
        public static SupportCenterTag TeklaStructuresBimLinkLabel { get; } = new SupportCenterLabelTag("tekla_structures");
        public static SupportCenterTag TeklaStructuresDesignerBimLinkLabel { get; } = new SupportCenterLabelTag("tekla_structures_designer");
        public static SupportCenterTag RevitBimLinkLabel { get; } = new SupportCenterLabelTag("revit");
        public static SupportCenterTag SAP2000BimLinkLabel { get; } = new SupportCenterLabelTag("sap2000");
        public static SupportCenterTag RobotStructuralAnalysisBimLinkLabel { get; } = new SupportCenterLabelTag("robot_structural_analysis_professional");
        public static SupportCenterTag AxisVmBimLinkLabel { get; } = new SupportCenterLabelTag("axisvm");
        public static SupportCenterTag EtabsBimLinkLabel { get; } = new SupportCenterLabelTag("etabs");
        public static SupportCenterTag Risa3dBimLinkLabel { get; } = new SupportCenterLabelTag("risa_3d");
        public static SupportCenterTag RfemBimLinkLabel { get; } = new SupportCenterLabelTag("rfem");
        public static SupportCenterTag RstabBimLinkLabel { get; } = new SupportCenterLabelTag("rstab");
        public static SupportCenterTag SciaEngineerBimLinkLabel { get; } = new SupportCenterLabelTag("scia");
        /// <summary>
        /// The property name and its string do not share the same spelling, so a reflection lookup
        /// must use the property name exactly as declared, while label matching uses the string.
        /// </summary>
        public static SupportCenterTag StraoBimLinkLabel { get; } = new SupportCenterLabelTag("strap");
        public static SupportCenterTag AdvanceDesignBimLinkLabel { get; } = new SupportCenterLabelTag("advance_design");
        public static SupportCenterTag StaadProBimLinkLabel { get; } = new SupportCenterLabelTag("staad_pro");
        public static SupportCenterTag Sds2BimLinkLabel { get; } = new SupportCenterLabelTag("sds2");
        public static SupportCenterTag RamStructuralSystemBimLinkLabel { get; } = new SupportCenterLabelTag("ram_structural_system");
        public static SupportCenterTag MidasCivilGenBimLinkLabel { get; } = new SupportCenterLabelTag("midas_civil_gen");
        public static SupportCenterTag GrasshoperBimLinkLabel { get; } = new SupportCenterLabelTag("grasshoper");

        /// <summary>
        /// Topic label tags for analysis features and results. They are built the same way as the
        /// application labels, from a single string, and are distinct instances even when a string
        /// resembles another tag's name.
        /// </summary>
        public static SupportCenterTag EquilibriumLabel { get; } = new SupportCenterLabelTag("equilibrium");
        public static SupportCenterTag LoadEffectLabel { get; } = new SupportCenterLabelTag("load_effects");
        public static SupportCenterTag MomentConnectionLabel { get; } = new SupportCenterLabelTag("moment_connection");
        public static SupportCenterTag BucklingAnalysisLabel { get; } = new SupportCenterLabelTag("buckling");
        public static SupportCenterTag CheckLabel { get; } = new SupportCenterLabelTag("check");
        public static SupportCenterTag GeometryLabel { get; } = new SupportCenterLabelTag("geometry");
        public static SupportCenterTag ReinforcementLabel { get; } = new SupportCenterLabelTag("reinforcement");
        public static SupportCenterTag SLSLabel { get; } = new SupportCenterLabelTag("sls");
        public static SupportCenterTag CSFMLabel { get; } = new SupportCenterLabelTag("csfm");
        public static SupportCenterTag WeldsLabel { get; } = new SupportCenterLabelTag("welds");

        /// <summary>
        /// Category tags form the third kind, built from a single lowercase string like labels and
        /// products. Their property names end in Category, but that suffix is only the reflection
        /// key. It is the constructed class that decides what kind of tag each instance is.
        /// </summary>
        public static SupportCenterTag TutorialCategory { get; } = new SupportCenterCategoryTag("tutorial");
        public static SupportCenterTag KnowledgeBaseArticleCategory { get; } = new SupportCenterCategoryTag("knowledgebase_article");
        public static SupportCenterTag FaqCategory { get; } = new SupportCenterCategoryTag("faq");
        public static SupportCenterTag VerificationExampleCategory { get; } = new SupportCenterCategoryTag("verification_example");
        public static SupportCenterTag ReleaseNotesCategory { get; } = new SupportCenterCategoryTag("release_notes");
        public static SupportCenterTag TheoreticalBackgroundCategory { get; } = new SupportCenterCategoryTag("theoretical_background");
        public static SupportCenterTag SampleProjectCategory { get; } = new SupportCenterCategoryTag("sample_project");
        public static SupportCenterTag WebinarCategory { get; } = new SupportCenterCategoryTag("webinar");
        public static SupportCenterTag CaseStudyCategory { get; } = new SupportCenterCategoryTag("case_study");

        /// <summary>
        /// License-related tags are label tags even though their property names lack the Label
        /// suffix used above. Their strings are the property names lowercased without separators.
        /// For example, LicenseTokenExpired holds "licensetokenexpired". The naming suffix
        /// therefore does not tell a reader which kind a property holds; the constructor call on
        /// the right does.
        /// </summary>
        public static SupportCenterTag LicenseConnection { get; } = new SupportCenterLabelTag("licenseconnection");
        public static SupportCenterTag LicenseCredentials { get; } = new SupportCenterLabelTag("licensecredentials");
        public static SupportCenterTag LicenseSeatNotAvailable { get; } = new SupportCenterLabelTag("licenseseatnotavailable");
        public static SupportCenterTag LicenseAppVersion { get; } = new SupportCenterLabelTag("licenseappversion");
        public static SupportCenterTag LicenseAppNotAllowed { get; } = new SupportCenterLabelTag("licenseappnotallowed");
        public static SupportCenterTag LicenseTokenExpired { get; } = new SupportCenterLabelTag("licensetokenexpired");

        /// <summary>
        /// Specific tags start here. Each takes two strings: the first is written identically to
        /// the property name, and the second is a web address string. Keeping the first argument
        /// equal to the property name keeps a reflection lookup and the tag's own name in
        /// agreement. If only one of them is renamed, GetSpecificTagByName will still find the tag
        /// under the property name, while the name stored inside the tag no longer matches it.
        /// </summary>
        public static SupportCenterTag IdeaProjectSettingsTooltip { get; } = new SupportCenterSpecificTag("IdeaProjectSettingsTooltip", "https://www.prideza.com/support-center-knowledge-base?article=project-settings&type=support_center_article");
        public static SupportCenterTag IdeaMprlTooltip { get; } = new SupportCenterSpecificTag("IdeaMprlTooltip", "https://www.prideza.com/support-center/user-defined-material-material-and-product-range-library-mprl");
        public static SupportCenterTag IdeaWeldTooltip { get; } = new SupportCenterSpecificTag("IdeaWeldTooltip", "https://www.prideza.com/support-center/weld-welds-in-prideza");
        public static SupportCenterTag IdeaExportSingleOrMultipleIfcTooltip { get; } = new SupportCenterSpecificTag("IdeaExportSingleOrMultipleIfcTooltip", "https://www.prideza.com/support-center/exporting-an-ifc-file-from-prideza");
        public static SupportCenterTag IdeaExportToDocTooltip { get; } = new SupportCenterSpecificTag("IdeaExportToDocTooltip", "https://www.prideza.com/support-center/how-to-create-and-export-report-to-ms-word-pdf-or-dxf-files");
        public static SupportCenterTag IdeaCrossSectionTooltip { get; } = new SupportCenterSpecificTag("IdeaCrossSectionTooltip", "https://www.prideza.com/support-center-knowledge-base?article=cross-section-library-favorites&type=support_center_article");
        public static SupportCenterTag IdeaSteelTooltip { get; } = new SupportCenterSpecificTag("IdeaSteelTooltip", "https://www.prideza.com/support-center/material-model");
        public static SupportCenterTag IdeaConcreteTooltip { get; } = new SupportCenterSpecificTag("IdeaConcreteTooltip", "https://www.prideza.com/support-center/concrete-block");
        public static SupportCenterTag IdeaBoltGradeTooltip { get; } = new SupportCenterSpecificTag("IdeaBoltGradeTooltip", "https://www.prideza.com/support-center/bolts-and-preloaded-bolts");
        /// <summary>
        /// Tags whose names start with Con belong to the connection-related group. Like every
        /// specific tag, each is found by GetSpecificTagByName using this exact property name, for
        /// example "ConWeldSizingTooltip", and each is a separate instance even where second
        /// strings overlap.
        /// </summary>
        public static SupportCenterTag ConParametricDesignDeveloperTooltip { get; } = new SupportCenterSpecificTag("ConParametricDesignDeveloperTooltip", "https://www.prideza.com/support-center-knowledge-base?article=setting-up-parametric-design-with-developer-tab&type=support_center_article");
        public static SupportCenterTag ConShareProjectTooltip { get; } = new SupportCenterSpecificTag("ConShareProjectTooltip", "https://www.prideza.com/support-center-knowledge-base?article=direct-link-from-connection-to-viewer&type=support_center_article");
        public static SupportCenterTag ConLcsTooltip { get; } = new SupportCenterSpecificTag("ConLcsTooltip", "https://www.prideza.com/support-center/the-right-lcs-local-coordinate-system-orientation");
        public static SupportCenterTag ConConnectionLibraryTooltip { get; } = new SupportCenterSpecificTag("ConConnectionLibraryTooltip", "https://www.prideza.com/support-center-knowledge-base?article=company-sets-selection-in-the-connection-browser&type=support_center_article");
        public static SupportCenterTag ConConnectionLibraryManageTooltip { get; } = new SupportCenterSpecificTag("ConConnectionLibraryManageTooltip", "https://www.prideza.com/support-center-knowledge-base?article=connection-browser-properties-parameters-and-filtering&type=support_center_article");
        public static SupportCenterTag ConExportConcreteBlockToDetailTooltip { get; } = new SupportCenterSpecificTag("ConExportConcreteBlockToDetailTooltip", "https://campaign.prideza.com/3d-concrete-footings-and-walls");
        public static SupportCenterTag ConWeldSizingTooltip { get; } = new SupportCenterSpecificTag("ConWeldSizingTooltip", "https://www.prideza.com/support-center/automatic-weld-sizing-to-capacity-estimation");
        public static SupportCenterTag ConForcePositionTooltip { get; } = new SupportCenterSpecificTag("ConForcePositionTooltip", "https://www.prideza.com/support-center/how-to-define-correct-load-position");
        public static SupportCenterTag ConModelTypeTooltip { get; } = new SupportCenterSpecificTag("ConModelTypeTooltip", "https://www.prideza.com/support-center/how-to-model-one-bolt-connection");
        public static SupportCenterTag ConLoadDefinitionTooltip { get; } = new SupportCenterSpecificTag("ConLoadDefinitionTooltip", "https://www.prideza.com/support-center/different-ways-of-load-definition");
        public static SupportCenterTag ConBucklingAnalysisTooltip { get; } = new SupportCenterSpecificTag("ConBucklingAnalysisTooltip", "https://www.prideza.com/support-center/global-buckling-vs-local-buckling-what-does-it-mean");
        public static SupportCenterTag ConLoadInEquilibriumTooltip { get; } = new SupportCenterSpecificTag("ConLoadInEquilibriumTooltip", "https://www.prideza.com/support-center-knowledge-base?article=principles-of-loading-in-a-connection-equilibrium-bearing-member-etc&type=support_center_article");
        public static SupportCenterTag ConLoadsPercentageTooltip { get; } = new SupportCenterSpecificTag("ConLoadsPercentageTooltip", "https://www.prideza.com/support-center-knowledge-base?article=percentage-loading&type=support_center_article");
        /// <summary>
        /// ConXlsImportTooltip and ConXlsExportTooltip below receive identical second strings.
        /// ConAddNewLoadTooltip points to the same article without the fragment after the hash.
        /// They stay distinct instances, and callers tell them apart only by property name.
        /// </summary>
        public static SupportCenterTag ConXlsImportTooltip { get; } = new SupportCenterSpecificTag("ConXlsImportTooltip", "https://www.prideza.com/support-center-knowledge-base?article=different-ways-of-load-definition&type=support_center_article#manual_input_spreadsheet");
        public static SupportCenterTag ConConnectionImportTooltip { get; } = new SupportCenterSpecificTag("ConConnectionImportTooltip", "https://www.prideza.com/support-center-knowledge-base?article=different-ways-of-load-definition&type=support_center_article#load_transfer");
        public static SupportCenterTag ConXlsExportTooltip { get; } = new SupportCenterSpecificTag("ConXlsExportTooltip", "https://www.prideza.com/support-center-knowledge-base?article=different-ways-of-load-definition&type=support_center_article#manual_input_spreadsheet");
        public static SupportCenterTag ConIfcTooltip { get; } = new SupportCenterSpecificTag("ConIfcTooltip", "https://www.prideza.com/support-center-knowledge-base?article=exporting-an-ifc-file-from-prideza&type=support_center_article#load_transfer");
        public static SupportCenterTag ConAddNewLoadTooltip { get; } = new SupportCenterSpecificTag("ConAddNewLoadTooltip", "https://www.prideza.com/support-center-knowledge-base?article=different-ways-of-load-definition&type=support_center_article");
        public static SupportCenterTag ConDissipativeItemTooltip { get; } = new SupportCenterSpecificTag("ConDissipativeItemTooltip", "https://www.prideza.com/support-center/capacity-design");
        public static SupportCenterTag ConTemperatureTooltip { get; } = new SupportCenterSpecificTag("ConTemperatureTooltip", "https://www.prideza.com/support-center/fire-design-of-steel-connections-22-1");
        /// <summary>
        /// This second string is a search query rather than a single article path, but it is stored
        /// the same way as the others; the tag class receives it unchanged.
        /// </summary>
        public static SupportCenterTag ConStrainCheckTooltip { get; } = new SupportCenterSpecificTag("ConStrainCheckTooltip", "https://www.prideza.com/search?q=limit+strain&email=&name=");
        public static SupportCenterTag ConRcCheckTooltip { get; } = new SupportCenterSpecificTag("ConRcCheckTooltip", "https://www.prideza.com/support-center/import-of-anchoring-from-connection-to-detail");
        public static SupportCenterTag ConEquivalentStressTooltip { get; } = new SupportCenterSpecificTag("ConEquivalentStressTooltip", "https://www.prideza.com/support-center/general-theoretical-background#Plate-model-and-mesh-convergence");
        public static SupportCenterTag ConStressInContactsTooltip { get; } = new SupportCenterSpecificTag("ConStressInContactsTooltip", "https://www.prideza.com/support-center/general-theoretical-background#Contacts-between-steel-connection-plates");
        public static SupportCenterTag ConBoltForcesTooltip { get; } = new SupportCenterSpecificTag("ConBoltForcesTooltip", "https://www.prideza.com/support-center/general-theoretical-background#Bolts_and_preloaded_bolts_connections");
        public static SupportCenterTag ConStressInConcreteTooltip { get; } = new SupportCenterSpecificTag("ConStressInConcreteTooltip", "https://www.prideza.com/support-center/general-theoretical-background#Structural_model_of_a_concrete_block");
        public static SupportCenterTag ConDeveloperTooltip { get; } = new SupportCenterSpecificTag("ConDeveloperTooltip", "https://developer.prideza.com/");
        public static SupportCenterTag ConMeasuringToolTooltip { get; } = new SupportCenterSpecificTag("ConMeasuringToolTooltip", "https://www.prideza.com/support-center-knowledge-base?article=measuring-tool&type=support_center_article");
        public static SupportCenterTag ConSectionViewTooltip { get; } = new SupportCenterSpecificTag("ConSectionViewTooltip", "https://www.prideza.com/support-center-knowledge-base?article=how-to-create-a-section-view&type=support_center_article");
        public static SupportCenterTag ConProductionCostTooltip { get; } = new SupportCenterSpecificTag("ConProductionCostTooltip", "https://www.prideza.com/support-center-knowledge-base?article=cost-estimation&type=support_center_article");
        public static SupportCenterTag ConAnalysisTypeTooltip { get; } = new SupportCenterSpecificTag("ConAnalysisTypeTooltip", "https://www.prideza.com/support-center-knowledge-base?article=advanced-analysis-types-for-your-steel-structures&type=support_center_article");
        public static SupportCenterTag ConAnalysisStiffnessTooltip { get; } = new SupportCenterSpecificTag("ConAnalysisStiffnessTooltip", "https://www.prideza.com/support-center/general-theoretical-background#Stiffness_analysis_and_deformation_capacity_of_steel_joints");
        public static SupportCenterTag ConAnalysisCapacityDesignTooltip { get; } = new SupportCenterSpecificTag("ConAnalysisCapacityDesignTooltip", "https://www.prideza.com/support-center/general-theoretical-background#Steel_connection_capacity_design");
        public static SupportCenterTag ConAnalysisJointDesignResistanceTooltip { get; } = new SupportCenterSpecificTag("ConAnalysisJointDesignResistanceTooltip", "https://www.prideza.com/support-center/general-theoretical-background#Steel_connection_design_resistance");
        public static SupportCenterTag ConAnalysisFatigueTooltip { get; } = new SupportCenterSpecificTag("ConAnalysisFatigueTooltip", "https://www.prideza.com/support-center/general-theoretical-background#Fatigue_analysis_type_in_structural_design");
        public static SupportCenterTag ConAnalysisFireResistanceTooltip { get; } = new SupportCenterSpecificTag("ConAnalysisFireResistanceTooltip", "https://www.prideza.com/support-center/general-theoretical-background#Fire-design");
        public static SupportCenterTag ConAnalysisHorizontalTyingTooltip { get; } = new SupportCenterSpecificTag("ConAnalysisHorizontalTyingTooltip", "https://www.prideza.com/support-center/horizontal-tying");
        public static SupportCenterTag ConGeometricalTypeTooltip { get; } = new SupportCenterSpecificTag("ConGeometricalTypeTooltip", "https://www.prideza.com/support-center-knowledge-base?article=equilibrium-and-supporting-member&type=support_center_article");
        public static SupportCenterTag ConMemberAlignTooltip { get; } = new SupportCenterSpecificTag("ConMemberAlignTooltip", "https://www.prideza.com/support-center-knowledge-base?article=relative-positions-of-members&type=support_center_article");
        public static SupportCenterTag ConMemberModelTypeTooltip { get; } = new SupportCenterSpecificTag("ConMemberModelTypeTooltip", "https://www.prideza.com/support-center-knowledge-base?article=how-to-model-one-bolt-connection&type=support_center_article");
        public static SupportCenterTag ConMemberForcesInTooltip { get; } = new SupportCenterSpecificTag("ConMemberForcesInTooltip", "https://www.prideza.com/support-center-knowledge-base?article=how-to-define-correct-load-position&type=support_center_article");
        public static SupportCenterTag ConAutodesignTooltip { get; } = new SupportCenterSpecificTag("ConAutodesignTooltip", "https://www.prideza.com/support-center/pre-design");
        public static SupportCenterTag ConOpenPlateEditorTooltip { get; } = new SupportCenterSpecificTag("ConOpenPlateEditorTooltip", "https://www.prideza.com/support-center/using-the-plate-editor-to-shape-a-plate");
        public static SupportCenterTag ConAddParametersTooltip { get; } = new SupportCenterSpecificTag("ConAddParametersTooltip", "https://www.prideza.com/support-center-knowledge-base?article=parameters-are-useful-for-everyone&type=support_center_article");
        public static SupportCenterTag ConCheckResultsAnalysisTooltip { get; } = new SupportCenterSpecificTag("ConCheckResultsAnalysisTooltip", "https://www.prideza.com/support-center/connection-analysis-0-or-doesn-t-reach-100");
        public static SupportCenterTag ConCheckResultsNonconformityTooltip { get; } = new SupportCenterSpecificTag("ConCheckResultsNonconformityTooltip", "https://www.prideza.com/support-center/nonconformity-in-connection-analysis-results");
        public static SupportCenterTag ConCheckResultsRotationalStiffnessTooltip { get; } = new SupportCenterSpecificTag("ConCheckResultsRotationalStiffnessTooltip", "https://www.prideza.com/support-center/stiffness-analysis");
        public static SupportCenterTag ConGeneralSteelSectionTooltip { get; } = new SupportCenterSpecificTag("ConGeneralSteelSectionTooltip", "https://www.prideza.com/support-center/how-to-create-and-use-a-custom-cross-section");
        public static SupportCenterTag ConNegativeVolumeTooltip { get; } = new SupportCenterSpecificTag("ConNegativeVolumeTooltip", "https://www.prideza.com/support-center/how-to-use-negative-volume-operation");
        public static SupportCenterTag ConLateralTorsionalRestraintTooltip { get; } = new SupportCenterSpecificTag("ConLateralTorsionalRestraintTooltip", "https://www.prideza.com/support-center/lateral-torsional-restraint");
        public static SupportCenterTag ConStiffeningMemberTooltip { get; } = new SupportCenterSpecificTag("ConStiffeningMemberTooltip", "https://www.prideza.com/support-center/when-to-use-a-stiffening-member");
        public static SupportCenterTag ConWorkingPlaneTooltip { get; } = new SupportCenterSpecificTag("ConWorkingPlaneTooltip", "https://www.prideza.com/support-center/working-plane-reference-in-lcs");
        public static SupportCenterTag ConTimberConnectionsTooltip { get; } = new SupportCenterSpecificTag("ConTimberConnectionsTooltip", "https://www.prideza.com/support-center/timber-connections-steel-to-timber");
        public static SupportCenterTag ConStopAtLimitStrainTooltip { get; } = new SupportCenterSpecificTag("ConStopAtLimitStrainTooltip", "https://www.prideza.com/support-center/stop-at-limit-strain");
        public static SupportCenterTag ConGeometricallyNonLinearAnalysisTooltip { get; } = new SupportCenterSpecificTag("ConGeometricallyNonLinearAnalysisTooltip", "https://www.prideza.com/support-center/geometrically-nonlinear-analysis");
        public static SupportCenterTag ConDetailingTooltip { get; } = new SupportCenterSpecificTag("ConDetailingTooltip", "https://www.prideza.com/support-center/search?product=steel&q=detailing");
        public static SupportCenterTag ConLocalDeformationCheckTooltip { get; } = new SupportCenterSpecificTag("ConLocalDeformationCheckTooltip", "https://www.prideza.com/support-center/local-deformation-check-for-the-hollow-members");
        public static SupportCenterTag ConPreferences3DSceneTooltip { get; } = new SupportCenterSpecificTag("ConPreferences3DSceneTooltip", "https://www.prideza.com/support-center/3d-presentation-scene-options");

        /// <summary>
        /// Tags whose names start with Detail form the next group. They follow the same two-string
        /// pattern, and several second strings carry a fragment after a hash, which is kept as part
        /// of the stored string.
        /// </summary>
        public static SupportCenterTag DetailCodeSetupTooltip { get; } = new SupportCenterSpecificTag("DetailCodeSetupTooltip", "https://www.prideza.com/support-center/code-and-calculation-settings-in-detail-application");
        public static SupportCenterTag DetailAddModelEntityTooltip { get; } = new SupportCenterSpecificTag("DetailAddModelEntityTooltip", "https://www.prideza.com/support-center/geometry-types-in-detail");
        public static SupportCenterTag DetailAddRebarAssemblyTooltip { get; } = new SupportCenterSpecificTag("DetailAddRebarAssemblyTooltip", "https://www.prideza.com/support-center/reinforcement-definition-in-the-detail-application");
        public static SupportCenterTag DetailLimitedCheckTooltip { get; } = new SupportCenterSpecificTag("DetailLimitedCheckTooltip", "https://www.prideza.com/support-center/limited-stress-check-feature-in-detail");
        public static SupportCenterTag DetailKc2Tooltip { get; } = new SupportCenterSpecificTag("DetailKc2Tooltip", "https://www.prideza.com/support-center/main-assumptions-and-limitations-for-csfm");
        public static SupportCenterTag DetailProjectItemsListTooltip { get; } = new SupportCenterSpecificTag("DetailProjectItemsListTooltip", "https://www.prideza.com/support-center-knowledge-base?article=general-interface-in-detail-application&type=support_center_article");
        public static SupportCenterTag DetailAddNewProjectItemTooltip { get; } = new SupportCenterSpecificTag("DetailAddNewProjectItemTooltip", "https://www.prideza.com/support-center-knowledge-base?article=how-to-create-a-new-model-in-detail-application&type=support_center_article");
        public static SupportCenterTag DetailRibbonNavigationTooltip { get; } = new SupportCenterSpecificTag("DetailRibbonNavigationTooltip", "https://www.prideza.com/support-center-knowledge-base?article=intuitive-ribbon-and-navigation-system-for-prideza-detail&type=support_center_article");
        public static SupportCenterTag DetailCrossSectionsTooltip { get; } = new SupportCenterSpecificTag("DetailCrossSectionsTooltip", "https://www.prideza.com/support-center/geometric-modification-of-cross-sections");
        public static SupportCenterTag DetailRebarsTooltip { get; } = new SupportCenterSpecificTag("DetailRebarsTooltip", "https://www.prideza.com/support-center-knowledge-base?article=reinforcement-definition-in-the-detail-application&type=support_center_article");
        public static SupportCenterTag DetailSettingsTooltip { get; } = new SupportCenterSpecificTag("DetailSettingsTooltip", "https://www.prideza.com/support-center-knowledge-base?article=code-and-calculation-settings-in-detail-application&type=support_center_article");
        public static SupportCenterTag DetailCalculateTooltip { get; } = new SupportCenterSpecificTag("DetailCalculateTooltip", "https://www.prideza.com/support-center-knowledge-base?article=csfm-explained&type=support_center_article");
        public static SupportCenterTag DetailTemplatesTooltip { get; } = new SupportCenterSpecificTag("DetailTemplatesTooltip", "https://www.prideza.com/support-center-knowledge-base?article=reinforcement-template-in-prideza-detail&type=support_center_article");
        public static SupportCenterTag DetailModelEntityTooltip { get; } = new SupportCenterSpecificTag("DetailModelEntityTooltip", "https://www.prideza.com/support-center-knowledge-base?article=geometry-types-in-detail&type=support_center_article");
        public static SupportCenterTag DetailLoadCaseTooltip { get; } = new SupportCenterSpecificTag("DetailLoadCaseTooltip", "https://www.prideza.com/support-center-knowledge-base?article=general-description-of-load-impulses-in-detail-application&type=support_center_article");
        public static SupportCenterTag DetailCombinationTooltip { get; } = new SupportCenterSpecificTag("DetailCombinationTooltip", "https://www.prideza.com/support-center-knowledge-base?article=complete-sls-combinations-in-detail&type=support_center_article");
        public static SupportCenterTag DetailDxfImportTooltip { get; } = new SupportCenterSpecificTag("DetailDxfImportTooltip", "https://www.prideza.com/support-center-knowledge-base?article=importing-reinforcements-from-dxf-files-in-prideza-detail&type=support_center_article");
        public static SupportCenterTag DetailTopologyOptimizationTooltip { get; } = new SupportCenterSpecificTag("DetailTopologyOptimizationTooltip", "https://www.prideza.com/support-center-knowledge-base?article=what-is-the-topology-optimization-for&type=support_center_article");
        public static SupportCenterTag DetailReinforcementDesignTooltip { get; } = new SupportCenterSpecificTag("DetailReinforcementDesignTooltip", "https://www.prideza.com/support-center/2-reinforcement-design");
        public static SupportCenterTag DetailDescriptionOfSummaryResultsTooltip { get; } = new SupportCenterSpecificTag("DetailDescriptionOfSummaryResultsTooltip", "https://www.prideza.com/support-center-knowledge-base?article=general-description-of-summary-results-in-detail-application&type=support_center_article");
        public static SupportCenterTag DetailDescriptionOfSlsResultsTooltip { get; } = new SupportCenterSpecificTag("DetailDescriptionOfSlsResultsTooltip", "https://www.prideza.com/support-center-knowledge-base?article=general-description-of-sls-results-in-detail-application&type=support_center_article");
        public static SupportCenterTag DetailDescriptionOfUlsResultsTooltip { get; } = new SupportCenterSpecificTag("DetailDescriptionOfUlsResultsTooltip", "https://www.prideza.com/support-center-knowledge-base?article=general-description-of-uls-results-in-detail-application&type=support_center_article");
        public static SupportCenterTag DetailDrawMeshTooltip { get; } = new SupportCenterSpecificTag("DetailDrawMeshTooltip", "https://www.prideza.com/support-center/theoretical-background-for-prideza-detail#meshing");
        public static SupportCenterTag DetailPrestressingTooltip { get; } = new SupportCenterSpecificTag("DetailPrestressingTooltip", "https://www.prideza.com/support-center-knowledge-base?article=prestressing-in-detail-model-description&type=support_center_article");
        public static SupportCenterTag DetailUltimateLimitStateAnalysisTooltip { get; } = new SupportCenterSpecificTag("DetailUltimateLimitStateAnalysisTooltip", "https://www.prideza.com/support-center/theoretical-background-for-prideza-detail#ultimate-limit-state-analysis");
        public static SupportCenterTag DetailLimitedStressCheckTooltip { get; } = new SupportCenterSpecificTag("DetailLimitedStressCheckTooltip", "https://www.prideza.com/support-center-knowledge-base?article=limited-stress-check-feature-in-detail&type=support_center_article");
        public static SupportCenterTag DetailCrackWidthTooltip { get; } = new SupportCenterSpecificTag("DetailCrackWidthTooltip", "https://www.prideza.com/support-center-knowledge-base?article=theoretical-background-for-prideza-detail&type=support_center_article#serviceability-limit-state-analysis");
        /// <summary>
        /// The property name and its first argument match each other character for character,
        /// including their spelling. Lookups must reproduce that spelling exactly because the match
        /// is case-sensitive and exact.
        /// </summary>
        public static SupportCenterTag DetailServiceablitiyLimitStateAnalysisTooltip { get; } = new SupportCenterSpecificTag("DetailServiceablitiyLimitStateAnalysisTooltip", "https://www.prideza.com/support-center-knowledge-base?article=general-description-of-sls-results-in-detail-application&type=support_center_article#serviceability-limit-state-analysis");
        public static SupportCenterTag DetailPrestressSlsCheckTooltip { get; } = new SupportCenterSpecificTag("DetailPrestressSlsCheckTooltip", "https://www.prideza.com/support-center-knowledge-base?article=sls-checks-of-prestressed-concrete-discontinuity-regions&type=support_center_article#prestressing-in-detail-model-description");
        public static SupportCenterTag DetailAuxiliaryTooltip { get; } = new SupportCenterSpecificTag("DetailAuxiliaryTooltip", "https://www.prideza.com/support-center/general-description-of-auxiliary-results-in-detail-application");
        public static SupportCenterTag DetailReportTooltip { get; } = new SupportCenterSpecificTag("DetailReportTooltip", "https://www.prideza.com/support-center-knowledge-base?article=report-in-detail-application&type=support_center_article");
        public static SupportCenterTag DetailUnifiedMaterialsTooltip { get; } = new SupportCenterSpecificTag("DetailUnifiedMaterialsTooltip", "https://www.prideza.com/support-center-knowledge-base?article=unified-materials-tab-in-detail&type=support_center_article");
        public static SupportCenterTag Detail3DModelingTooltip { get; } = new SupportCenterSpecificTag("Detail3DModelingTooltip", "https://www.prideza.com/support-center-knowledge-base?article=detail-3d-modelling&type=support_center_article");
        public static SupportCenterTag DetailOperationTooltip { get; } = new SupportCenterSpecificTag("DetailOperationTooltip", "https://www.prideza.com/support-center-knowledge-base?article=modeling-operations-negative-volume-cutting-plane-and-cut&type=support_center_article");
        public static SupportCenterTag DetailResultsTooltip { get; } = new SupportCenterSpecificTag("DetailResultsTooltip", "https://www.prideza.com/support-center-knowledge-base?article=results&type=support_center_article");

        /// <summary>
        /// Tags whose names start with Member are built the same way. A lookup by
        /// "MemberMeshTooltip" returns this instance through the same reflection path as any other
        /// specific tag.
        /// </summary>
        public static SupportCenterTag MemberNewProjectTooltip { get; } = new SupportCenterSpecificTag("MemberNewProjectTooltip", "https://www.prideza.com/support-center-knowledge-base?article=modeling-wizard-for-typical-use-cases-in-steel-member&type=support_center_article");
        public static SupportCenterTag MemberIntermediateNodeTooltip { get; } = new SupportCenterSpecificTag("MemberIntermediateNodeTooltip", "https://www.prideza.com/support-center-knowledge-base?article=empty-connections-in-membe&type=support_center_article");
        public static SupportCenterTag MemberRigidSupportMemberTooltip { get; } = new SupportCenterSpecificTag("MemberRigidSupportMemberTooltip", "https://www.prideza.com/support-center-knowledge-base?article=member-rigid-support-member-rsm&type=support_center_article");
        public static SupportCenterTag MemberRelatedMemberTooltip { get; } = new SupportCenterSpecificTag("MemberRelatedMemberTooltip", "https://www.prideza.com/support-center-knowledge-base?article=member-boundary-conditions&type=support_center_article");
        public static SupportCenterTag MemberMaterialNonlinearAnalysisTooltip { get; } = new SupportCenterSpecificTag("MemberMaterialNonlinearAnalysisTooltip", "https://www.prideza.com/support-center/key-insights-into-constraints-member-length-and-gmna-vs-mna-analysis#01._MNA_vs_GMNA_in_general");
        public static SupportCenterTag MemberLinearBucklingAnalysisTooltip { get; } = new SupportCenterSpecificTag("MemberLinearBucklingAnalysisTooltip", "https://www.prideza.com/support-center/linear-buckling-analysis-lba");
        public static SupportCenterTag MemberGmniaTooltip { get; } = new SupportCenterSpecificTag("MemberGmniaTooltip", "https://www.prideza.com/support-center/how-to-input-imperfections-in-member");
        public static SupportCenterTag MemberUsumTooltip { get; } = new SupportCenterSpecificTag("MemberUsumTooltip", "https://www.prideza.com/support-center-knowledge-base?article=3d-visualization-of-deformations&type=support_center_article");
        public static SupportCenterTag MemberMeshTooltip { get; } = new SupportCenterSpecificTag("MemberMeshTooltip", "https://www.prideza.com/support-center-knowledge-base?article=smooth-results-with-precise-meshing&type=support_center_article");

        /// <summary>
        /// Tags whose names start with Checkbot come next. Two entries in this group point to hosts
        /// other than the main support center pages, which shows that the second string is not
        /// restricted to one site.
        /// </summary>
        public static SupportCenterTag CheckbotIomTooltip { get; } = new SupportCenterSpecificTag("CheckbotIomTooltip", "https://developer.prideza.com/docs/iom/iom_getting_started.html");
        /// <summary>
        /// This name ends in Link rather than Tooltip. Callers must pass "FreemiumTooltipLink"
        /// exactly; "FreemiumTooltip" finds no property and throws the unknown-name
        /// ArgumentException.
        /// </summary>
        public static SupportCenterTag FreemiumTooltipLink { get; } = new SupportCenterSpecificTag("FreemiumTooltipLink", "https://www.prideza.com/free-trial");
        public static SupportCenterTag CheckbotOpenInViewerTooltip { get; } = new SupportCenterSpecificTag("CheckbotOpenInViewerTooltip", "https://www.prideza.com/support-center/the-ui-of-the-prideza-viewer-tool");
        public static SupportCenterTag CheckbotGroupTooltip { get; } = new SupportCenterSpecificTag("CheckbotGroupTooltip", "https://www.prideza.com/support-center/multi-management-tools-in-checkbot");
        public static SupportCenterTag CheckbotLoadsTooltip { get; } = new SupportCenterSpecificTag("CheckbotLoadsTooltip", "https://www.prideza.com/support-center/evaluate-critical-effects-for-loads-imported-via-bim-links");
        public static SupportCenterTag CheckbotHiltiExportTooltip { get; } = new SupportCenterSpecificTag("CheckbotHiltiExportTooltip", "https://www.prideza.com/support-center/hilti-profis-plugin-in-checkbot");
        public static SupportCenterTag CheckbotHiltiLearnMoreTooltip { get; } = new SupportCenterSpecificTag("CheckbotHiltiLearnMoreTooltip", "https://www.prideza.com/support-center/how-to-use-hilti-profis-engineering-plugin");

        /// <summary>
        /// Named after a condition rather than a user interface element, yet built as a specific
        /// tag. That makes it reachable through GetSpecificTagByName with the name
        /// "WebView2RuntimeNotFound" like any tooltip entry.
        /// </summary>
        public static SupportCenterTag WebView2RuntimeNotFound { get; } = new SupportCenterSpecificTag("WebView2RuntimeNotFound", "https://www.prideza.com/support-center/system-requirements-for-prideza");

        /// <summary>
        /// The last specific tag, whose second string is the top-level knowledge base page without
        /// an article query. Entries added after it are found by reflection like every other
        /// property; their position in the file does not matter.
        /// </summary>
        public static SupportCenterTag KnowledgeBaseTooltip { get; } = new SupportCenterSpecificTag("KnowledgeBaseTooltip", "https://www.prideza.com/support-center-knowledge-base");
    }
}
