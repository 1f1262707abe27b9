/*
 * Describes a JSON envelope for a new sale order. It carries a manager key and the entity data
 * lists, plus status fields: a success flag, error title, message, details and code, and server
 * and request identifiers. OptIn serialization means only members marked JsonProperty are read or
 * written, and every property here is marked.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelvoBex.Models
{
    [JsonObject(MemberSerialization.OptIn)]
    public partial class NewSaleOrder
    {
        [JsonProperty("ManagerKey")]
        public string ManagerKey { get; set; }

        [JsonProperty("EntityDataSet")]
        public List<NewSalesEntityDataSet> EntityDataSet { get; set; }

        [JsonProperty("DynamicMetadata")]
        public string DynamicMetadata { get; set; }

        /// <summary>
        /// Defaults to false when the key is absent, so a payload without it reads as unsuccessful.
        /// </summary>
        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }

        [JsonProperty("TimeStamp")]
        public string TimeStamp { get; set; }

        [JsonProperty("LastErrorTitle")]
        public string LastErrorTitle { get; set; }

        [JsonProperty("LastErrorMessage")]
        public string LastErrorMessage { get; set; }

        [JsonProperty("LastErrorDetails")]
        public string LastErrorDetails { get; set; }

        /// <summary>
        /// A missing key leaves 0, which cannot be told apart from an explicit zero code.
        /// </summary>
        [JsonProperty("ErrorCode")]
        public long ErrorCode { get; set; }

        [JsonProperty("ProcessingServer")]
        public string ProcessingServer { get; set; }

        [JsonProperty("RequestKey")]
        public string RequestKey { get; set; }

        [JsonProperty("ServerProcessingTicks")]
        public string ServerProcessingTicks { get; set; }

        /// <summary>
        /// Left null when the key is absent, so callers check for null before iterating.
        /// </summary>
        [JsonProperty("EntityDataMap")]
        public List<EntityDataMap> EntityDataMap { get; set; }
    }
}
