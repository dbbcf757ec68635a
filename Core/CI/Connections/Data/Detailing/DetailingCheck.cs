namespace CI.Connections.Data.Detailing
{
    /// <summary>
    /// One broken detailing rule: which rule, the limit the code sets, the item it concerns and
    /// whether it is only a recommendation (which the report's simplified status lets pass).
    /// </summary>
    public class DetailingCheck
    {
        public DetailingCheckType DetailingCheckType { get; set; }

        public double LimitValue { get; set; }

        public string RelatedItem { get; set; }

        /// <summary>The element (plate) the broken rule was found in.</summary>
        public string TargetElementName { get; set; }

        public bool IsRecommendation { get; set; }
    }
}
