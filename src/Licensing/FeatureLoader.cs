/*
 * Caches the set of available features on disk as an XML list of feature id names and rebuilds
 * feature objects from it. Both methods take the file path from GenLicenseStore.GetCachePath with
 * the same key, so SetFeatures writes the file that GetFeatures reads. Read problems are logged
 * and turned into a null result, while write errors from SetFeatures reach the caller.
 */
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Licensing
{
    internal class FeatureLoader : IFeatureSource, IAvailableFeaturesCache
    {
        private static readonly IIdeaLogger logger = IdeaLogger.GetLogger("PrideZaLicense", LoggerCreationOptions.PrideZaLogsOrEmptyLoggerForTest);

        public FeatureLoader()
        {
        }

        /// <summary>
        /// Returns null when the file is missing or cannot be deserialized. A name that fails to
        /// parse is logged and dropped, so a stored list of three names with one unknown gives two
        /// features.
        /// </summary>
        public List<IFeature> GetFeatures()
        {
            (_, string FeaturesFile) = GenLicenseStore.GetCachePath("CacheFolder");
            if (File.Exists(FeaturesFile))
            {
                try
                {
                    logger.Debug("GetFeatures from path: " + FeaturesFile);
                    XmlSerializer serializer = new XmlSerializer(typeof(List<string>));
                    using (StreamReader reader = new StreamReader(FeaturesFile))
                    {
                        // If the cast yields null, string.Join throws, and the outer catch returns
                        // null.
                        List<string> list = serializer.Deserialize(reader) as List<string>;
                        logger.Debug(string.Concat(new string[]
                        {
                            "Deserialized [",
                            string.Join(",", list),
                            "], FeaturesFile: ",
                            FeaturesFile
                        }));
                        return list.Select(fStr =>
                        {
                            // Errors are caught per name so one bad entry does not discard the
                            // rest of the list.
                            try
                            {
                                FeatureId featureId = (FeatureId)Enum.Parse(typeof(FeatureId), fStr);
                                return FeatureFactory.Create(featureId);
                            }
                            catch (Exception ex)
                            {
                                logger.Error("Parsing error " + fStr, ex);
                                return null;
                            }
                        })
                        .Where(i => i != null)
                        .ToList();
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("GetFeatures from path: " + FeaturesFile, ex);
                    return null;
                }
            }
            logger.Debug("Features file " + FeaturesFile + " was not found");
            return null;
        }

        /// <summary>
        /// A non-null list replaces the whole file, and an empty list still writes a file. Null
        /// deletes the file if it exists, and otherwise only logs.
        /// </summary>
        public void SetFeatures(List<IFeature> features)
        {
            (string CacheFolder, string FeaturesFile) = GenLicenseStore.GetCachePath("CacheFolder");
            if (features != null)
            {
                // Ids are stored as enum names so that Enum.Parse in GetFeatures can turn them
                // back into FeatureId values.
                List<string> list = features.Select(f => f.Id.ToString()).ToList();
                logger.Debug(string.Concat(new string[]
                {
                    "Storing [",
                    string.Join(",", list),
                    "], FeaturesFile: ",
                    FeaturesFile
                }));
                XmlSerializer serializer = new XmlSerializer(typeof(List<string>));
                // The folder must exist before the StreamWriter opens the file, or opening it
                // fails.
                if (!Directory.Exists(CacheFolder))
                {
                    Directory.CreateDirectory(CacheFolder);
                }
                using (StreamWriter writer = new StreamWriter(FeaturesFile))
                {
                    serializer.Serialize(writer, list);
                }
                logger.Debug("Store successfull");
                return;
            }
            else if (File.Exists(FeaturesFile))
            {
                logger.Debug("Unstoring, FeaturesFile: " + FeaturesFile);
                File.Delete(FeaturesFile);
                return;
            }
            logger.Debug("Storing error, FeaturesFile: " + FeaturesFile);
        }
    }
}
