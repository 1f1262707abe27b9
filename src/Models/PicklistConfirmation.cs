using System.Collections.Generic;
using Newtonsoft.Json;
namespace MelvoBex.Models
{
    /// <summary>
    /// Represents the set properties class.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class PicklistConfirmation
    {
        #region PropertyDeclaration

        /// <summary>
        /// Gets or sets the property of type ManagerKey.
        /// </summary>
        [JsonProperty("ManagerKey")]
        public string ManagerKey { get; set; }

        /// <summary>
        /// Gets or sets the property of type EntityDataSet.
        /// </summary>
        [JsonProperty("EntityDataSet")]
        public string EntityDataSet { get; set; }

        /// <summary>
        /// Gets or sets the property of type DynamicMetadata.
        /// </summary>
        [JsonProperty("DynamicMetadata")]
        public string DynamicMetadata { get; set; }

        /// <summary>
        /// Gets or sets the property of type IsRequestSuccessful.
        /// </summary>
        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }

        /// <summary>
        /// Gets or sets the property of type TimeStamp.
        /// </summary>
        [JsonProperty("TimeStamp")]
        public string TimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the property of type LastErrorTitle.
        /// </summary>
        [JsonProperty("LastErrorTitle")]
        public string LastErrorTitle { get; set; }

        /// <summary>
        /// Gets or sets the property of type LastErrorMessage.
        /// </summary>
        [JsonProperty("LastErrorMessage")]
        public string LastErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the property of type LastErrorDetails.
        /// </summary>
        [JsonProperty("LastErrorDetails")]
        public string LastErrorDetails { get; set; }

        /// <summary>
        /// Gets or sets the property of type ErrorCode.
        /// </summary>
        [JsonProperty("ErrorCode")]
        public long ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the property of type ProcessingServer.
        /// </summary>
        [JsonProperty("ProcessingServer")]
        public string ProcessingServer { get; set; }

        /// <summary>
        /// Gets or sets the property of type RequestKey.
        /// </summary>
        [JsonProperty("RequestKey")]
        public string RequestKey { get; set; }

        /// <summary>
        /// Gets or sets the property of type ServerProcessingTicks.
        /// </summary>
        [JsonProperty("ServerProcessingTicks")]
        public string ServerProcessingTicks { get; set; }

        /// <summary>
        /// Because this class opts in to serialization, only members that carry a JsonProperty
        /// attribute are read or written. This list is included only because of its attribute;
        /// remove the attribute and the list is silently dropped in both directions. If the key is
        /// absent from the JSON, the list stays null rather than empty, so callers must check for
        /// null before iterating.
        /// </summary>
        [JsonProperty("EntityDataMap")]
        public List<PickListConfirmationEntityDataMap> EntityDataMap { get; set; }
        #endregion
    }

    /// <summary>
    /// This class has no JsonObject attribute, so Newtonsoft.Json uses its default opt-out mode:
    /// every public property is serialized, whether or not it carries a JsonProperty attribute.
    /// PicklistConfirmation and SetPropertyPicklistConfirmation both use this type. A change to its
    /// members therefore alters the shape of both payloads. When a JSON field is missing,
    /// value-typed members keep their defaults: false for the flags and 0 for the IDs and font
    /// size.
    /// </summary>
    public class PickListConfirmationEntityDataMap
    {
        /// <summary>
        /// The entity key map of Picklist confirmation.
        /// </summary>
        [JsonProperty("EntityKey")]
        public string EntityKey { get; set; }

        /// <summary>
        /// Gets or sets the property of type EntityID.
        /// </summary>
        [JsonProperty("EntityID")]
        public long EntityID { get; set; }

        /// <summary>
        /// Gets or sets the property of type EntityName.
        /// </summary>
        [JsonProperty("EntityName")]
        public string EntityName { get; set; }

        /// <summary>
        /// Gets or sets the property of type ActionStates.
        /// </summary>
        [JsonProperty("ActionStates")]
        public string ActionStates { get; set; }

        /// <summary>
        /// Gets or sets the property of type IsEntityReadonly.
        /// </summary>
        [JsonProperty("IsEntityReadonly")]
        public bool IsEntityReadonly { get; set; }

        /// <summary>
        /// Gets or sets the property of type IsEntityPrintable.
        /// </summary>
        [JsonProperty("IsEntityPrintable")]
        public bool IsEntityPrintable { get; set; }

        /// <summary>
        /// Gets or sets the property of type IsEntityExportable.
        /// </summary>
        [JsonProperty("IsEntityExportable")]
        public bool IsEntityExportable { get; set; }

        /// <summary>
        /// Gets or sets the property of type MarkIsDirty.
        /// </summary>
        [JsonProperty("MarkIsDirty")]
        public bool MarkIsDirty { get; set; }

        /// <summary>
        /// Gets or sets the property of type IsEntityArchived.
        /// </summary>
        [JsonProperty("IsEntityArchived")]
        public bool IsEntityArchived { get; set; }

        /// <summary>
        /// Gets or sets the property of type WaterMarkString.
        /// </summary>
        [JsonProperty("WaterMarkString")]
        public string WaterMarkString { get; set; }
        /// <summary>
        /// Gets or sets the property of type WaterMarkColor.
        /// </summary>
        [JsonProperty("WaterMarkColor")]
        public string WaterMarkColor { get; set; }
        /// <summary>
        /// Gets or sets the property of type WaterMarkStyleText.
        /// </summary>
        [JsonProperty("WaterMarkStyleText")]
        public string WaterMarkStyleText { get; set; }

        /// <summary>
        /// Gets or sets the property of type WaterMarkFontSize.
        /// </summary>
        [JsonProperty("WaterMarkFontSize")]
        public long WaterMarkFontSize { get; set; }

        /// <summary>
        /// The JSON key "CustomEntity112" is bound to the PicklistCustomEntity type, not to a class
        /// of the same name. The attribute fixes the wire name, so the C# property can be renamed
        /// without breaking the server contract, but the attribute string itself must not change.
        /// </summary>
        [JsonProperty("CustomEntity112")]
        public List<PicklistCustomEntity> CustomEntity112 { get; set; }
        /// <summary>
        /// Here the key, the property and the element type all share the name CustomEntity180; that
        /// type is declared in SaleReportDashboard.cs. Both picklist rows and dashboard date-range
        /// rows therefore travel inside the same entity data map entry. A change to CustomEntity180
        /// affects this payload as well as the report.
        /// </summary>
        [JsonProperty("CustomEntity180")]
        public List<CustomEntity180> CustomEntity180 { get; set; }

        /// <summary>
        /// Gets or sets the property of type Properties.
        /// </summary>
        [JsonProperty("Properties")]
        public List<PicklistSetProperties> Properties { get; set; }
    }

    /// <summary>
    /// Represents the CustomEntity112 class.
    /// </summary>
    public class PicklistCustomEntity
    {
        #region PropertyDeclaration

        /// <summary>
        /// Gets or sets the property of type Go.
        /// </summary>
        [JsonProperty("Go")]
        public string Go { get; set; }

        /// <summary>
        /// Gets or sets the property of type AllowedView.
        /// </summary>
        [JsonProperty("AllowedView")]
        public long AllowedView { get; set; }

        /// <summary>
        /// Gets or sets the property of type ID.
        /// </summary>
        [JsonProperty("ID")]
        public long ID { get; set; }

        /// <summary>
        /// Gets or sets the property of type CompanyID.
        /// </summary>
        [JsonProperty("CompanyID")]
        public long CompanyID { get; set; }

        /// <summary>
        /// Gets or sets the property of type ConfirmAll.
        /// </summary>
        [JsonProperty("ConfirmAll")]
        public bool ConfirmAll { get; set; }

        /// <summary>
        /// Gets or sets the property of type RejectAll.
        /// </summary>
        [JsonProperty("RejectAll")]
        public bool RejectAll { get; set; }

        /// <summary>
        /// Gets or sets the property of type BranchID.
        /// </summary>
        [JsonProperty("BranchID")]
        public long BranchID { get; set; }

        /// <summary>
        /// Gets or sets the property of type PickedBy.
        /// </summary>
        [JsonProperty("PickedBy")]
        public string PickedBy { get; set; }

        /// <summary>
        /// Gets or sets the property of type Picklist.
        /// </summary>
        [JsonProperty("Picklist")]
        public string Picklist { get; set; }

        /// <summary>
        /// Gets or sets the property of type CustomerCode.
        /// </summary>
        [JsonProperty("CustomerCode")]
        public string CustomerCode { get; set; }
        #endregion
    }

}
