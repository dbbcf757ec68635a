/*
 * Payload that pairs a design item with URLs for its picture, project and 3D scene; TemplateType
 * defaults to connection_capacity and is written as templateType by System.Text.Json.
 */
using System.Text.Json.Serialization;

namespace PrideZa.ConDesignProposer.Common.Impl
{
    public class KiloFactoryDesignItem
    {
        public ConDesignItem ConDesignItem { get; set; }
        public string PictureUrl { get; set; }
        public string ProjectUrl { get; set; }
        public string Scene3dUrl { get; set; }
        [JsonPropertyName("templateType")]
        public string TemplateType { get; set; } = "connection_capacity";
    }
}
