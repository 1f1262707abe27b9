/*
 * Defines the Newtonsoft.Json shapes of server replies about dispatch and picklist documents,
 * binding each JSON key to a property through its JsonProperty name. DispatchList wraps a flat
 * table of DispatchTable rows under Data.Table. NewDispatchlist and SetPropertyDispatch share
 * DispatchEntityDataMap, which holds entity flags, watermark settings, name/value Properties, and
 * lists of headers and lines. NewPicklist does the same through PickListEntityDataMap for
 * allocation requests. The types hold no behaviour and share no state, and a key absent from the
 * JSON leaves its property at null, zero or false.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelvoBex.Models
{
    /// <summary>
    /// Opt-in mode reads and writes only members marked with JsonProperty. Every property here has
    /// the attribute, so a new property added without it would be skipped.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class DispatchList
    {
        /// <summary>
        /// Data is null when the reply has no Data key, so callers that read Data.Table must check
        /// both levels before they iterate.
        /// </summary>
        [JsonProperty("Data")]
        public DispatchData Data { get; set; }

        /// <summary>
        /// This defaults to false when the key is absent, so a reply without the flag reads the
        /// same as a failed one.
        /// </summary>
        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }
    }
    /// <summary>
    /// This class uses the default opt-out mode, so every public property takes part even without
    /// an attribute. The attribute only fixes the JSON key name.
    /// </summary>
    public class DispatchData
    {
        /// <summary>
        /// Table holds one DispatchTable per element of the JSON array. It is null if the key is
        /// missing and empty if the array is empty.
        /// </summary>
        [JsonProperty("Table")]
        public List<DispatchTable> Table { get; set; }
    }

    /// <summary>
    /// One row of a dispatch listing. DispatchEntityDataMap.DispatchDocument also uses it as its
    /// element type, so a field added here appears in both replies. IDs typed long expect JSON
    /// numbers, while BusinessUnitID, ContactID and ShipToAddressID are kept as text.
    /// </summary>
    public class DispatchTable
    {
        [JsonProperty("ID")]
        public long ID { get; set; }

        [JsonProperty("EntityType")]
        public long EntityType { get; set; }

        [JsonProperty("DocType")]
        public long DocType { get; set; }

        [JsonProperty("DocSeries")]
        public long DocSeries { get; set; }

        [JsonProperty("DocNo")]
        public long DocNo { get; set; }

        [JsonProperty("DocName")]
        public string DocName { get; set; }

        /// <summary>
        /// DocDate and the other date fields in this row are strings, so no date parsing happens
        /// here. Any format check, comparison or sorting is left to the caller.
        /// </summary>
        [JsonProperty("DocDate")]
        public string DocDate { get; set; }

        [JsonProperty("CompanyID")]
        public long CompanyID { get; set; }

        [JsonProperty("BusinessUnitID")]
        public string BusinessUnitID { get; set; }

        [JsonProperty("BranchID")]
        public long BranchID { get; set; }

        [JsonProperty("BranchName")]
        public string BranchName { get; set; }

        [JsonProperty("ContactID")]
        public string ContactID { get; set; }

        [JsonProperty("ContactName")]
        public string ContactName { get; set; }

        [JsonProperty("RequestedDate")]
        public string RequestedDate { get; set; }

        [JsonProperty("PromisedDate")]
        public string PromisedDate { get; set; }

        [JsonProperty("ValidityDate")]
        public string ValidityDate { get; set; }

        [JsonProperty("ShipToAddressID")]
        public string ShipToAddressID { get; set; }

        [JsonProperty("Status")]
        public long Status { get; set; }

        [JsonProperty("VersionNo")]
        public string VersionNo { get; set; }

        [JsonProperty("ViewID")]
        public long ViewID { get; set; }

        /// <summary>
        /// IsClosed is false when the key is absent, so a row sent without it reads as not closed.
        /// </summary>
        [JsonProperty("IsClosed")]
        public bool IsClosed { get; set; }

        [JsonProperty("CreationDate")]
        public string CreationDate { get; set; }

        [JsonProperty("DefaultDocType")]
        public long DefaultDocType { get; set; }

        [JsonProperty("AllowedDocType")]
        public long AllowedDocType { get; set; }

        [JsonProperty("AllowedItemGroupType")]
        public long AllowedItemGroupType { get; set; }

        [JsonProperty("LineID")]
        public long LineID { get; set; }

        [JsonProperty("CompanyName")]
        public string CompanyName { get; set; }

        [JsonProperty("CompanyContactCard")]
        public string CompanyContactCard { get; set; }

        [JsonProperty("CompanyContactBothAddress")]
        public string CompanyContactBothAddress { get; set; }

        [JsonProperty("CompanyTaxType5")]
        public string CompanyTaxType5 { get; set; }

        [JsonProperty("CompanyCode")]
        public string CompanyCode { get; set; }

        [JsonProperty("CompanyGSTNumber")]
        public string CompanyGSTNumber { get; set; }

        [JsonProperty("CompanyContactID")]
        public string CompanyContactID { get; set; }

        [JsonProperty("CompanyContactCode")]
        public string CompanyContactCode { get; set; }

        [JsonProperty("CompanyContactName")]
        public string CompanyContactName { get; set; }

        [JsonProperty("CompanyStateCode")]
        public string CompanyStateCode { get; set; }

        /// <summary>
        /// JsonProperty lets keys that contain spaces, such as "Document Name", bind to a C#
        /// property name. These display-style columns sit beside DocName and DocDate and do not
        /// replace them.
        /// </summary>
        [JsonProperty("Document Name")]
        public string DocumentName { get; set; }

        [JsonProperty("Document Date")]
        public string DocumentDate { get; set; }

        [JsonProperty("Sale Order")]
        public string SaleOrder { get; set; }

        [JsonProperty("Customer Name")]
        public string CustomerName { get; set; }

        /// <summary>
        /// The keys PickListCreateFrom and PicklistCreateFrom differ only in letter case.
        /// Newtonsoft tries an exact key match before a case-insensitive one, so each spelling
        /// fills its own property.
        /// </summary>
        [JsonProperty("PickListCreateFrom")]
        public string PickListCreateFrom { get; set; }

        [JsonProperty("PicklistCreateFrom")]
        public string PicklistCreateFrom { get; set; }

        [JsonProperty("RowNumber")]
        public string RowNumber { get; set; }

        [JsonProperty("AccountID")]
        public long AccountID { get; set; }

        [JsonProperty("SalesPersonID")]
        public long SalesPersonID { get; set; }

        [JsonProperty("SalesPersonName")]
        public string SalesPersonName { get; set; }

        [JsonProperty("AccountName")]
        public string AccountName { get; set; }

        /// <summary>
        /// TotalAmount is read as a whole number, while InvoiceAmount and Returnamount further down
        /// keep their amounts as text.
        /// </summary>
        [JsonProperty("TotalAmount")]
        public long TotalAmount { get; set; }

        [JsonProperty("GSTNumber")]
        public string GSTNumber { get; set; }

        [JsonProperty("CustomerGSTIN")]
        public string CustomerGSTIN { get; set; }

        [JsonProperty("TransactionTypeName")]
        public string TransactionTypeName { get; set; }

        [JsonProperty("FormTypeName")]
        public string FormTypeName { get; set; }

        [JsonProperty("SectionTypeName")]
        public string SectionTypeName { get; set; }

        [JsonProperty("GSTFilingStatusName")]
        public string GSTFilingStatusName { get; set; }

        [JsonProperty("Picklist")]
        public string Picklist { get; set; }

        [JsonProperty("ReqValidityDate")]
        public string ReqValidityDate { get; set; }

        [JsonProperty("RequestingContactID")]
        public string RequestingContactID { get; set; }

        [JsonProperty("Customer")]
        public string Customer { get; set; }

        [JsonProperty("Mobile")]
        public string Mobile { get; set; }

        [JsonProperty("CreateFrom")]
        public string CreateFrom { get; set; }

        [JsonProperty("ItemGroupType")]
        public long ItemGroupType { get; set; }

        [JsonProperty("Returnamount")]
        public string Returnamount { get; set; }

        [JsonProperty("InvoiceAmount")]
        public string InvoiceAmount { get; set; }

        [JsonProperty("CustomerContactCard")]
        public string CustomerContactCard { get; set; }

        [JsonProperty("STPContactCard")]
        public string STPContactCard { get; set; }

        [JsonProperty("DispatchDate")]
        public string DispatchDate { get; set; }

        [JsonProperty("DispatchPicklist")]
        public string DispatchPicklist { get; set; }

        [JsonProperty("DeliveryAddress")]
        public string DeliveryAddress { get; set; }

        [JsonProperty("PODDateTime")]
        public string PODDateTime { get; set; }

        [JsonProperty("TransporterName")]
        public string TransporterName { get; set; }


        /// <summary>
        /// A reply that carries only Code and Name still binds to this row type, and every other
        /// property stays at its default.
        /// </summary>
        [JsonProperty("Code")]
        public string Code { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }
    }

    
    /// <summary>
    /// Reply wrapper for an entity request: the outer fields report status and error details, and
    /// EntityDataMap carries the entity content. IsRequestSuccessful, the LastError fields and
    /// ErrorCode are separate keys, and each missing one reads as false, null or zero.
    /// </summary>
    public class NewDispatchlist
    {
        [JsonProperty("ManagerKey")]
        public string ManagerKey { get; set; }

        /// <summary>
        /// SetPropertyDispatch uses the same element type, NewSalesEntityDataSet, for its
        /// EntityDataSet list.
        /// </summary>
        [JsonProperty("EntityDataSet")]
        public List<NewSalesEntityDataSet> EntityDataSet { get; set; }

        [JsonProperty("DynamicMetadata")]
        public string DynamicMetadata { get; set; }

        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }

        /// <summary>
        /// TimeStamp and ServerProcessingTicks stay raw strings, with no conversion to time values.
        /// </summary>
        [JsonProperty("TimeStamp")]
        public string TimeStamp { get; set; }

        [JsonProperty("LastErrorTitle")]
        public string LastErrorTitle { get; set; }

        [JsonProperty("LastErrorMessage")]
        public string LastErrorMessage { get; set; }

        [JsonProperty("LastErrorDetails")]
        public string LastErrorDetails { get; set; }

        /// <summary>
        /// ErrorCode defaults to 0 when absent, so a zero alone cannot tell a missing code from a
        /// sent zero.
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
        /// EntityDataMap is null when the key is absent and empty for an empty array, so check its
        /// count before reading index 0.
        /// </summary>
        [JsonProperty("EntityDataMap")]
        public List<DispatchEntityDataMap> EntityDataMap { get; set; }
    }
    /// <summary>
    /// One entity in an EntityDataMap. It holds invoice, return-requisition and dispatch headers
    /// and lines side by side. A reply fills only the keys it sends, and the other lists stay null.
    /// </summary>
    public class DispatchEntityDataMap
    {
        [JsonProperty("EntityKey")]
        public string EntityKey { get; set; }

        [JsonProperty("EntityID")]
        public long EntityID { get; set; }

        [JsonProperty("EntityName")]
        public string EntityName { get; set; }

        [JsonProperty("ActionStates")]
        public string ActionStates { get; set; }

        [JsonProperty("IsEntityReadonly")]
        public bool IsEntityReadonly { get; set; }

        [JsonProperty("IsEntityPrintable")]
        public bool IsEntityPrintable { get; set; }

        [JsonProperty("IsEntityExportable")]
        public bool IsEntityExportable { get; set; }

        [JsonProperty("MarkIsDirty")]
        public bool MarkIsDirty { get; set; }

        [JsonProperty("IsEntityArchived")]
        public bool IsEntityArchived { get; set; }

        /// <summary>
        /// Watermark settings pass through as sent. WaterMarkFontSize must arrive as a whole number
        /// because it is a long.
        /// </summary>
        [JsonProperty("WaterMarkString")]
        public string WaterMarkString { get; set; }

        [JsonProperty("WaterMarkColor")]
        public string WaterMarkColor { get; set; }

        [JsonProperty("WaterMarkStyleText")]
        public string WaterMarkStyleText { get; set; }

        [JsonProperty("WaterMarkFontSize")]
        public long WaterMarkFontSize { get; set; }

        /// <summary>
        /// Each header kind has its own element type, while all three line lists below share
        /// PicklistMaterialList.
        /// </summary>
        [JsonProperty("SaleInvoiceDocument")]
        public List<SalesInvoice> SaleInvoiceDocument { get; set; }

        [JsonProperty("SaleReturnRequisitionDocument")]
        public List<SalesReturn> SaleReturnRequisitionDocument { get; set; }

        [JsonProperty("DispatchDocument")]
        public List<DispatchTable> DispatchDocument { get; set; }

        /// <summary>
        /// Properties is a list of name/value pairs, not a dictionary. A name sent twice stays
        /// twice, and a lookup must scan the whole list.
        /// </summary>
        [JsonProperty("Properties")]
        public List<DispatchSetProperties> Properties { get; set; }

        [JsonProperty("SaleInvoiceLine")]
        public List<PicklistMaterialList> SaleInvoiceLine { get; set; }

        [JsonProperty("SaleReturnRequisitionLine")]
        public List<PicklistMaterialList> SaleReturnRequisitionLine { get; set; }

        [JsonProperty("DispatchLine")]
        public List<PicklistMaterialList> DispatchLine { get; set; }
    }

    /// <summary>
    /// Both name and value are strings, so a numeric or boolean property value arrives as text for
    /// the caller to convert.
    /// </summary>
    public class DispatchSetProperties
    {
        [JsonProperty("PropertyName")]
        public string PropertyName { get; set; }

        [JsonProperty("PropertyValue")]
        public string PropertyValue { get; set; }
    }

    

   /// <summary>
   /// Pairs an ActionResult outcome with entity data. It uses the same EntityDataMap and
   /// EntityDataSet element types as NewDispatchlist, so code that reads entity data from one can
   /// read it from the other.
   /// </summary>
   public class SetPropertyDispatch
    {
        /// <summary>
        /// ActionResult is null when the reply has no such key, so check it before reading
        /// ActionSuccessful.
        /// </summary>
        [JsonProperty("ActionResult")]
        public DispatchActionResult ActionResult { get; set; }

        [JsonProperty("ManagerKey")]
        public string ManagerKey { get; set; }

        [JsonProperty("EntityVersion")]
        public string EntityVersion { get; set; }

        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }

        [JsonProperty("EntityDataMap")]
        public List<DispatchEntityDataMap> EntityDataMap { get; set; }

        [JsonProperty("EntityDataSet")]
        public List<NewSalesEntityDataSet> EntityDataSet { get; set; }
    }

    /// <summary>
    /// ActionSuccessful defaults to false when absent, so a reply without it reads as a failed
    /// action. The message, result, print and data payloads are all strings, and any structure
    /// inside them must be decoded by the caller.
    /// </summary>
    public class DispatchActionResult
    {
        [JsonProperty("ActionSuccessful")]
        public bool ActionSuccessful { get; set; }

        [JsonProperty("ActionMessage")]
        public string ActionMessage { get; set; }

        [JsonProperty("ErrorID")]
        public string ErrorID { get; set; }

        /// <summary>
        /// NewEntityGuid is text, not a Guid, so no format check happens when it is read.
        /// </summary>
        [JsonProperty("NewEntityGuid")]
        public string NewEntityGuid { get; set; }

        [JsonProperty("NewEntityName")]
        public string NewEntityName { get; set; }

        [JsonProperty("ResultData")]
        public string ResultData { get; set; }

        [JsonProperty("PrintText")]
        public string PrintText { get; set; }

        [JsonProperty("PrintImage")]
        public string PrintImage { get; set; }

        [JsonProperty("PrintImage_Large")]
        public string PrintImage_Large { get; set; }

        [JsonProperty("Data")]
        public string Data { get; set; }
    }
    /// <summary>
    /// Plain model with no JSON attributes. If serialized, its properties use their C# names, Name
    /// and Image.
    /// </summary>
    public class ExpandedMneuModel
    {
        public ExpandedMneuModel()
        {
        }

        public string Name { get; set; }
        public int Image { get; set; }
    }

  


    /// <summary>
    /// Opt-in mode, as in DispatchList: only members with JsonPropertyAttribute take part, and here
    /// that is every property.
    /// </summary>
    [Newtonsoft.Json.JsonObjectAttribute(MemberSerialization = Newtonsoft.Json.MemberSerialization.OptIn)]

    public class NewPicklist
    {
        [Newtonsoft.Json.JsonPropertyAttribute("ManagerKey")]
        public string ManagerKey { get; set; }

        /// <summary>
        /// EntityDataSet is a string here, unlike the list in NewDispatchlist. This type reads only
        /// replies where that key holds a string or null; an array under that key makes
        /// deserialization throw.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("EntityDataSet")]
        public string EntityDataSet { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("DynamicMetadata")]
        public string DynamicMetadata { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("TimeStamp")]
        public string TimeStamp { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("LastErrorTitle")]
        public string LastErrorTitle { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("LastErrorMessage")]
        public string LastErrorMessage { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("LastErrorDetails")]
        public string LastErrorDetails { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("ErrorCode")]
        public long ErrorCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("ProcessingServer")]
        public string ProcessingServer { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("RequestKey")]
        public string RequestKey { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("ServerProcessingTicks")]
        public string ServerProcessingTicks { get; set; }

        /// <summary>
        /// Entities come back as PickListEntityDataMap, the picklist counterpart of
        /// DispatchEntityDataMap.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("EntityDataMap")]
        public List<PickListEntityDataMap> EntityDataMap { get; set; }
    }

    /// <summary>
    /// Same shape as DispatchSetProperties but a separate type, so one cannot be passed where the
    /// other is expected.
    /// </summary>
    public class PicklistSetProperties
    {
        [Newtonsoft.Json.JsonPropertyAttribute("PropertyName")]
        public string PropertyName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("PropertyValue")]
        public string PropertyValue { get; set; }
    }

    /// <summary>
    /// Binds only AttributeName. Newtonsoft ignores unknown members by default, so other keys in an
    /// AttributeStates entry are dropped when read.
    /// </summary>
    public class PicklistAttributeStates
    {
        [Newtonsoft.Json.JsonPropertyAttribute("AttributeName")]
        public string AttributeName { get; set; }
    }
    /// <summary>
    /// Matches DispatchEntityDataMap field for field through the watermark settings. After those it
    /// holds allocation-request headers, properties, attribute states and lines instead of the
    /// dispatch document lists.
    /// </summary>
    public class PickListEntityDataMap
    {
        [Newtonsoft.Json.JsonPropertyAttribute("EntityKey")]
        public string EntityKey { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("EntityID")]
        public long EntityID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("EntityName")]
        public string EntityName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("ActionStates")]
        public string ActionStates { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("IsEntityReadonly")]
        public bool IsEntityReadonly { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("IsEntityPrintable")]
        public bool IsEntityPrintable { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("IsEntityExportable")]
        public bool IsEntityExportable { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("MarkIsDirty")]
        public bool MarkIsDirty { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("IsEntityArchived")]
        public bool IsEntityArchived { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("WaterMarkString")]
        public string WaterMarkString { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("WaterMarkColor")]
        public string WaterMarkColor { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("WaterMarkStyleText")]
        public string WaterMarkStyleText { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("WaterMarkFontSize")]
        public long WaterMarkFontSize { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("SaleAllocationReqDocument")]
        public List<SaleAllocationReqDocument> SaleAllocationReqDocument { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Properties")]
        public List<PicklistSetProperties> Properties { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("AttributeStates")]
        public List<PicklistAttributeStates> AttributeStates { get; set; }

        /// <summary>
        /// Allocation lines reuse PicklistMaterialList, the same line type as the dispatch, invoice
        /// and return line lists.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("SaleAllocationReqLine")]
        public List<PicklistMaterialList> SaleAllocationReqLine { get; set; }
    }
}
