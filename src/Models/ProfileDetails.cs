/*
 * These classes map a profile response from JSON, where an Entity holds a list of action
 * descriptors. Each JsonProperty name matches its property name, so the attributes pin the JSON
 * keys to those names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelvoBex.Models
{
    /// <summary>
    /// This is the response root. Entity is left null when the JSON has no Entity key, and the list
    /// inside it is left null when EntityActions is missing.
    /// </summary>
    public class ProfileDetails
    {
        [JsonProperty("Entity")]
        public EntityObject Entity { get; set; }
        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }
    }

    public class EntityObject
    {
        [JsonProperty("EntityActions")]
        public List<EntityActions> EntityActions { get; set; }
    }

    /// <summary>
    /// Apart from ID, every field is a string, even those that carry IDs or indexes.
    /// </summary>
    public class EntityActions
    {
        [JsonProperty("ID")]
        public long ID { get; set; }
        [JsonProperty("Code")]
        public string Code { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("Group1")]
        public string Group1 { get; set; }
        [JsonProperty("Group2")]
        public string Group2 { get; set; }
        [JsonProperty("ClientType")]
        public string ClientType { get; set; }
        [JsonProperty("ActionType")]
        public string ActionType { get; set; }
        [JsonProperty("ActionCommandType")]
        public string ActionCommandType { get; set; }
        [JsonProperty("HandlerType")]
        public string HandlerType { get; set; }
        [JsonProperty("ActionEntityType")]
        public string ActionEntityType { get; set; }
        [JsonProperty("ActionEntityTypeName")]
        public string ActionEntityTypeName { get; set; }
        [JsonProperty("ActionEntityTypeID")]
        public string ActionEntityTypeID { get; set; }
        [JsonProperty("ActionEntityViewID")]
        public string ActionEntityViewID { get; set; }
        /// <summary>
        /// OrderIndex is a string, so ordering by it is textual: for example, "10" sorts before
        /// "9".
        /// </summary>
        [JsonProperty("OrderIndex")]
        public string OrderIndex { get; set; }
    }
}
