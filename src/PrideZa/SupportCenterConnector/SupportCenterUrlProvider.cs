using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.SupportCenterConnector.Exceptions;

namespace PrideZa.SupportCenterConnector
{
    /// <summary>
    /// Provides a URL for the Support Center based on the provided tags and conversion mode.
    /// </summary>
    public class SupportCenterUrlProvider : ISupportCenterUrlProvider
    {       
        private static readonly string BaseUrl = "https://www.supportportal.example/";
        private static readonly string BaseUrlForAll = BaseUrl + "support-center-all/all?";
        private static readonly string BaseUrlForSearchText = BaseUrl + "support-center/search?q=";
        private static readonly string BaseUrlForLabelSearch = BaseUrl + "support-center-all/all?";

        /// <summary>
        /// Converts a list of tags to a URL, considering URL mode and eventual exception.
        /// </summary>
        /// <param name="urlConversionMode">The mode to use for URL conversion.</param>
        /// <param name="tags">The list of tags to convert to a URL.</param>
        /// <param name="exceptionType">The type of exception to include in the URL.</param>
        /// <param name="exceptionMessage">The exception message to include in the URL.</param>
        /// <returns>The converted URL.</returns>
        public string ConvertTagsToUrl(UrlConversionMode urlConversionMode, System.Collections.Generic.List<SupportCenterTag> tags, string exceptionType, string exceptionMessage)
        {
            // These queries are deferred, so each Any() or Count() below rescans tags.
            System.Collections.Generic.IEnumerable<SupportCenterTag> productFilterTags = tags.Where(x => x.Type == SupportCenterTagType.ProductFilter);
            System.Collections.Generic.IEnumerable<SupportCenterTag> categoryTags = tags.Where(x => x.Type == SupportCenterTagType.Category);
            System.Collections.Generic.IEnumerable<SupportCenterTag> labelTags = tags.Where(x => x.Type == SupportCenterTagType.Label);
            System.Collections.Generic.IEnumerable<SupportCenterTag> searchTags = tags.Where(x => x.Type == SupportCenterTagType.Search);

            System.Collections.Generic.IEnumerable<SupportCenterTag> specificTags = tags.Where(x => x.Type == SupportCenterTagType.Specific);

            if (specificTags.Any())
            {
                // More than one Specific tag throws rather than picking one.
                if (specificTags.Count() != 1)
                {
                    throw new SpecificTagIsNotValidException("There should at maximul only one Specific tags");
                }

                // In Cloud mode a single Specific tag always wins. In Desktop mode it is used only
                // when no product, category, label or search tag is present; otherwise the other
                // tags are converted below.
                if ((!productFilterTags.Any() && !categoryTags.Any() && !labelTags.Any() && !searchTags.Any())
                     || urlConversionMode == UrlConversionMode.Cloud)
                {
                    var specificTag = specificTags.First();

                    return SupportCenterTags.GetSpecificTagByName(specificTag.Name).SpecificUrl;
                }
            }

            // Product, search and category tags take precedence, so label tags are reached only
            // when none of these is present.
            if (productFilterTags.Any() || searchTags.Any() || categoryTags.Any())
            {
                var filterStr = string.Join("&", productFilterTags.Select(productTag => "product=" + productTag.Name));
                var categoryStr = string.Join("&", categoryTags.Select(categoryTag => "category=" + categoryTag.Name));

                if (searchTags.Any())
                {
                    // Each search word gets a leading %20, so ["a b", "c#"] becomes
                    // "%20a%20b%20c%23". Only spaces and # are escaped.
                    var searchParam = string.Concat(searchTags.Select(tag => "%20" + tag.Name.Replace(" ", "%20").Replace("#", "%23")));
                    // Only product filters follow the search text, joined with "&"; category tags
                    // are not added to the search URL.
                    return BaseUrlForSearchText + searchParam + (string.IsNullOrEmpty(filterStr) ? "" : "&" + filterStr);
                }
                // "&" is inserted only when both parts are non-empty, e.g. "product=X&category=Y",
                // or just "category=Y".
                return BaseUrlForAll + filterStr + (string.IsNullOrEmpty(filterStr) || string.IsNullOrEmpty(categoryStr) ? "" : "&") + categoryStr;
            }
            
            if (labelTags.Any())
            {
                return BaseUrlForLabelSearch + string.Join("&", labelTags.Select(labelTag => "label=" + labelTag.Name));                
            }           
            
            // An empty tag list yields the base listing page.
            return BaseUrlForAll;
        }

        /// <summary>
        /// Gets the default Support Center URL.
        /// </summary>
        /// <returns>The default Support Center URL.</returns>
        public string GetDefaultSupportCenterUrl()
        {
            return BaseUrlForAll;
        }

        /// <summary>
        /// Gets the value of a tag as a string.
        /// </summary>
        /// <param name="tag">The tag to get the value from.</param>
        /// <returns>The value of the tag as a string.</returns>
        public static string GetValueFromTagEnum(SupportCenterTag tag)
        {
            switch (tag.Type)
            {
                case SupportCenterTagType.ProductFilter:
                    return "product=" + tag.Name;
                case SupportCenterTagType.Label:
                    return "label=" + tag.Name;
                case SupportCenterTagType.Category:
                    return "category=" + tag.Name;
                default:
                    // Search and Specific tags throw here, since only the three query-parameter
                    // types have a fragment.
                    throw new TagIsNotValidException($"Invalid tag type value '{tag.Type}'", nameof(tag.Type));
            }
        }        
    }
}
