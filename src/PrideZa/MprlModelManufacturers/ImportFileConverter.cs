/*
 * Reads an ImportFile in two passes: it first loads the whole JSON object to learn its unitSystem,
 * then deserializes again with a resolver built for that unit system, and validates the result
 * before returning it.
 */
using System;
using FluentValidation;
using PrideZa.MprlModelManufacturers.Validators;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrideZa.MprlModelManufacturers
{
    public class ImportFileConverter : JsonConverter<ImportFile>
    {
        public override ImportFile ReadJson(JsonReader reader, Type objectType, ImportFile existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            JObject jObject = JObject.Load(reader);
            // The input must carry a unitSystem member; it is read with the outer serializer
            // because the resolver that depends on it does not exist yet.
            UnitSystem unitSystem = jObject["unitSystem"].ToObject<UnitSystem>(serializer);

            var settings = new JsonSerializerSettings()
            {
                ContractResolver = new ImportFileContractResolver(unitSystem)
            };

            // A new serializer applies the unit converters and required rules; settings from the
            // outer serializer are not carried over.
            var importFile = jObject.ToObject<ImportFile>(JsonSerializer.Create(settings));

            // Throws FluentValidation's ValidationException when a rule fails, so callers never
            // receive an invalid file.
            new ImportFileValidator().ValidateAndThrow(importFile);

            return importFile;
        }

        public override void WriteJson(JsonWriter writer, ImportFile value, JsonSerializer serializer)
        {
            // ReadJson needs a unitSystem member, which ImportFile does not hold as a property.
            serializer.Serialize(writer, value);
        }
    }
}
