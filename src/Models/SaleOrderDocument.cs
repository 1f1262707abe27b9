/*
 * Defines the Newtonsoft.Json models for the JSON document payloads, with one class per JSON
 * object. SaleOrderDocument is a single document header. SetPropertyStockPointList wraps an
 * ActionResult, EntityDataMap entries, CustomEntity111 rows under NewSalesEntityDataSet, user
 * query entries and dynamic metadata. StockPointListforNewSale and ReferenceDocforNewSale each
 * wrap a Data object whose Table list holds the rows. Many amount, rate and date values are typed
 * as string, so parsing falls to callers. An absent key leaves strings, lists and objects null,
 * bools false and longs zero.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelvoBex.Models
{
    /// <summary>
    /// One document header, which EntityDataMap reuses for its sale order, purchase order, purchase
    /// invoice and purchase return requisition lists, so a field added here appears under every one
    /// of those keys.
    /// </summary>
    public class SaleOrderDocument
    {
        /// <summary>
        /// Typed as string, not bool, so any flag-like value in these action fields reaches callers
        /// as text and must be compared by content.
        /// </summary>
        [JsonProperty("ApproveDocument")]
        public string ApproveDocument { get; set; }

        [JsonProperty("CancelDocument")]
        public string CancelDocument { get; set; }

        [JsonProperty("AdjustmentDetails")]
        public string AdjustmentDetails { get; set; }

        [JsonProperty("CancelButton")]
        public string CancelButton { get; set; }

        [JsonProperty("ApplyScheme")]
        public string ApplyScheme { get; set; }

        /// <summary>
        /// DocType, the approval and rejection roles, BlockHoldCode and AllowedItemGroupId are
        /// longs, while DefaultDocType and AllowedDocType are strings. A JSON null in any of the
        /// long fields makes deserialization throw instead of yielding zero.
        /// </summary>
        [JsonProperty("DocType")]
        public long DocType { get; set; }

        [JsonProperty("DefaultDocType")]
        public string DefaultDocType { get; set; }

        [JsonProperty("AllowedDocType")]
        public string AllowedDocType { get; set; }

        [JsonProperty("AllowedItemGroupType")]
        public string AllowedItemGroupType { get; set; }

        [JsonProperty("AllowedIsSubledger")]
        public string AllowedIsSubledger { get; set; }

        [JsonProperty("SaleOrderApprovalRole")]
        public long SaleOrderApprovalRole { get; set; }

        [JsonProperty("SaleOrderRejectionRole")]
        public long SaleOrderRejectionRole { get; set; }

        [JsonProperty("BlockHoldCode")]
        public long BlockHoldCode { get; set; }

        [JsonProperty("ValidationType")]
        public string ValidationType { get; set; }

        [JsonProperty("AllowedItemGroupId")]
        public long AllowedItemGroupId { get; set; }

        [JsonProperty("TaxID")]
        public string TaxID { get; set; }

        /// <summary>
        /// Dates are held as strings with no format enforced here, so comparing or sorting them
        /// needs explicit parsing by the caller.
        /// </summary>
        [JsonProperty("DocDate")]
        public string DocDate { get; set; }

        [JsonProperty("ViewID")]
        public long ViewID { get; set; }

        [JsonProperty("CreationDate")]
        public string CreationDate { get; set; }

        [JsonProperty("PromisedDate")]
        public string PromisedDate { get; set; }

        [JsonProperty("RequestedDate")]
        public string RequestedDate { get; set; }

        [JsonProperty("ChequeBankID_Code")]
        public string ChequeBankID_Code { get; set; }

        [JsonProperty("ChequeBankID_Name")]
        public string ChequeBankID_Name { get; set; }

        /// <summary>
        /// ID, DocSeries and DocNo are longs, and when the key is absent they stay zero, which
        /// can't be told apart from a zero that was sent.
        /// </summary>
        [JsonProperty("ID")]
        public long ID { get; set; }

        [JsonProperty("DocSeries")]
        public long DocSeries { get; set; }

        [JsonProperty("DocNo")]
        public long DocNo { get; set; }

        [JsonProperty("InvoiceType")]
        public string InvoiceType { get; set; }

        [JsonProperty("DocName")]
        public string DocName { get; set; }

        [JsonProperty("ValidityDate")]
        public string ValidityDate { get; set; }

        [JsonProperty("Priority")]
        public string Priority { get; set; }

        /// <summary>
        /// CompanyID and BranchID are longs here but strings in StockpointTable and
        /// ReferenceDocTable, so copying values between those types needs a conversion.
        /// </summary>
        [JsonProperty("CompanyID")]
        public long CompanyID { get; set; }

        [JsonProperty("BranchID")]
        public long BranchID { get; set; }

        [JsonProperty("ContactID")]
        public string ContactID { get; set; }

        [JsonProperty("BillToAddressID")]
        public string BillToAddressID { get; set; }

        [JsonProperty("ShipToAddressID")]
        public string ShipToAddressID { get; set; }

        [JsonProperty("ContactPersonID")]
        public string ContactPersonID { get; set; }

        [JsonProperty("TotalDiscount")]
        public string TotalDiscount { get; set; }

        [JsonProperty("SourceID")]
        public string SourceID { get; set; }

        [JsonProperty("OriginatedIn")]
        public string OriginatedIn { get; set; }

        [JsonProperty("DenominatedIn")]
        public string DenominatedIn { get; set; }

        /// <summary>
        /// Amounts and rates such as this one, TotalDiscount, TotalAmount, TDAmount and TDRate are
        /// strings. Arithmetic on them requires parsing first, and the parsing culture decides how
        /// decimal separators are read.
        /// </summary>
        [JsonProperty("ExchangeRate")]
        public string ExchangeRate { get; set; }

        [JsonProperty("HoldCode")]
        public string HoldCode { get; set; }

        [JsonProperty("HoldStatus")]
        public string HoldStatus { get; set; }

        [JsonProperty("StatusName")]
        public string StatusName { get; set; }

        [JsonProperty("AccountID")]
        public string AccountID { get; set; }

        [JsonProperty("EntityType")]
        public long EntityType { get; set; }

        [JsonProperty("ContactCreditLimit")]
        public string ContactCreditLimit { get; set; }

        [JsonProperty("CompanyName")]
        public string CompanyName { get; set; }

        [JsonProperty("CreateFrom")]
        public string CreateFrom { get; set; }

        [JsonProperty("SupplierInvoiceNo")]
        public string SupplierInvoiceNo { get; set; }

        [JsonProperty("FenbelixCreateFrom")]
        public string FenbelixCreateFrom { get; set; }

        [JsonProperty("SupplierInvoiceDate")]
        public string SupplierInvoiceDate { get; set; }

        [JsonProperty("CompanyContactBothAddress")]
        public string CompanyContactBothAddress { get; set; }

        /// <summary>
        /// Named Guid but typed string, so nothing checks during deserialization that the value is
        /// a well-formed GUID.
        /// </summary>
        [JsonProperty("Guid")]
        public string Guid { get; set; }

        [JsonProperty("TransferAccountID")]
        public string TransferAccountID { get; set; }

        [JsonProperty("TransferAmount")]
        public string TransferAmount { get; set; }

        [JsonProperty("CompanyContact")]
        public string CompanyContact { get; set; }

        [JsonProperty("ParentCompanyID")]
        public string ParentCompanyID { get; set; }

        [JsonProperty("SaleAllocationActionID")]
        public string SaleAllocationActionID { get; set; }

        [JsonProperty("SaleInvoiceActionID")]
        public string SaleInvoiceActionID { get; set; }

        [JsonProperty("CancelBookingActionID")]
        public string CancelBookingActionID { get; set; }

        [JsonProperty("AccountReceiptRequired")]
        public string AccountReceiptRequired { get; set; }

        [JsonProperty("PartTDAmount")]
        public string PartTDAmount { get; set; }

        [JsonProperty("TDAmount")]
        public string TDAmount { get; set; }

        [JsonProperty("PartTDRate")]
        public string PartTDRate { get; set; }

        [JsonProperty("LaborTDRate")]
        public string LaborTDRate { get; set; }

        [JsonProperty("TDRate")]
        public string TDRate { get; set; }

        [JsonProperty("PriceGroupType")]
        public string PriceGroupType { get; set; }

        [JsonProperty("POSType")]
        public string POSType { get; set; }

        /// <summary>
        /// The only bool on this header. The similarly flag-like IsSchemeApplicable, IsApprove and
        /// IsReject are strings, so they can't be tested directly in conditions.
        /// </summary>
        [JsonProperty("POSRequiredForIntraState")]
        public bool POSRequiredForIntraState { get; set; }

        [JsonProperty("BillingType")]
        public string BillingType { get; set; }

        [JsonProperty("BillingTypeName")]
        public string BillingTypeName { get; set; }

        [JsonProperty("ShipToPartyNo")]
        public string ShipToPartyNo { get; set; }

        [JsonProperty("IsSchemeApplicable")]
        public string IsSchemeApplicable { get; set; }

        [JsonProperty("ApplicableBillingTypes")]
        public string ApplicableBillingTypes { get; set; }

        [JsonProperty("HeaderAttachment_FileID")]
        public string HeaderAttachment_FileID { get; set; }

        [JsonProperty("CompanyTaxType5")]
        public string CompanyTaxType5 { get; set; }

        [JsonProperty("CompanyCode")]
        public string CompanyCode { get; set; }

        [JsonProperty("CompanyGSTNumber")]
        public string CompanyGSTNumber { get; set; }

        [JsonProperty("ContactName")]
        public string ContactName { get; set; }

        [JsonProperty("CompanyContactID")]
        public long CompanyContactID { get; set; }

        [JsonProperty("CustomerGSTIN")]
        public string CustomerGSTIN { get; set; }

        [JsonProperty("AccountName")]
        public string AccountName { get; set; }

        [JsonProperty("RequestingContactName")]
        public string RequestingContactName { get; set; }

        [JsonProperty("CompanyContactCode")]
        public string CompanyContactCode { get; set; }

        [JsonProperty("CompanyContactName")]
        public string CompanyContactName { get; set; }

        [JsonProperty("CompanyStateCode")]
        public string CompanyStateCode { get; set; }

        [JsonProperty("TotalAmount")]
        public string TotalAmount { get; set; }

        [JsonProperty("SiteReferenceNumber")]
        public string SiteReferenceNumber { get; set; }

        [JsonProperty("ShipToPartyName")]
        public string ShipToPartyName { get; set; }

        [JsonProperty("DealerContactName")]
        public string DealerContactName { get; set; }

        [JsonProperty("SalesPersonName")]
        public string SalesPersonName { get; set; }

        [JsonProperty("ContactCard")]
        public string ContactCard { get; set; }

        [JsonProperty("POS")]
        public string POS { get; set; }

        [JsonProperty("IsApprove")]
        public string IsApprove { get; set; }

        [JsonProperty("IsReject")]
        public string IsReject { get; set; }

        [JsonProperty("OutStandingAmount")]
        public string OutStandingAmount { get; set; }

        [JsonProperty("ContactCode")]
        public string ContactCode { get; set; }

        [JsonProperty("CustomerCreditLimit")]
        public string CustomerCreditLimit { get; set; }

        [JsonProperty("FenbelixPaymentTermId")]
        public string FenbelixPaymentTermId { get; set; }

        /// <summary>
        /// Bound to the JSON key "11" rather than to its own name. A payload field named roundoff
        /// is not read into it, and only a key spelled exactly "11" fills it.
        /// </summary>
        [JsonProperty("11")]
        public string roundoff { get; set; }

        [JsonProperty("AllowedSRN")]
        public string AllowedSRN { get; set; }

    }
    /// <summary>
    /// An envelope whose rows sit in Data.Table, so either Data or Table can be null when its key
    /// is missing. Check both for null before reading rows.
    /// </summary>
    public class StockPointListforNewSale
    {
        [JsonProperty("Data")]
        public StockPointData Data { get; set; }

        /// <summary>
        /// This stays false when the key is absent, so a missing flag reads the same as an
        /// unsuccessful request.
        /// </summary>
        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }
    }

    public class StockPointData
    {
        [JsonProperty("Table")]
        public List<StockpointTable> Table { get; set; }
    }

    /// <summary>
    /// One row of that table. BranchID, CompanyID and DepartmentID are strings, while
    /// ItemGroupType, BillingType, ItemGroupID and CustomerID are longs, so a JSON null in those
    /// long columns fails deserialization.
    /// </summary>
    public class StockpointTable
    {
        [JsonProperty("ID")]
        public long ID { get; set; }
        [JsonProperty("Code")]
        public string Code { get; set; }
        [JsonProperty("DocName")]
        public string DocName { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("BranchID")]
        public string BranchID { get; set; }
        [JsonProperty("CompanyID")]
        public string CompanyID { get; set; }


        /// <summary>
        /// FromDate and ToDate are strings, so range checks against them need parsing first.
        /// </summary>
        [JsonProperty("FromDate")]
        public string FromDate { get; set; }

        [JsonProperty("ToDate")]
        public string ToDate { get; set; }
        [JsonProperty("DepartmentID")]
        public string DepartmentID { get; set; }
        [JsonProperty("IsSubdealer")]
        public string IsSubdealer { get; set; }

        [JsonProperty("ItemGroupType")]
        public long ItemGroupType { get; set; }

        [JsonProperty("BillingType")]
        public long BillingType { get; set; }
        [JsonProperty("ItemGroupID")]
        public long ItemGroupID { get; set; }

        [JsonProperty("RowNumber")]
        public long RowNumber { get; set; }

        [JsonProperty("CustomerID")]
        public long CustomerID { get; set; }

        [JsonProperty("SRN")]
        public string SRN { get; set; }

        [JsonProperty("STPID")]
        public string STPID { get; set; }

        [JsonProperty("SupplierInvoiceNo")]
        public string SupplierInvoiceNo { get; set; }

        [JsonProperty("SupplierInvoiceDate")]
        public string SupplierInvoiceDate { get; set; }
    }
    /// <summary>
    /// Bundles an ActionResult with entity maps, CustomEntity111 data sets, user query entries and
    /// dynamic metadata. Each list or object is null when its key is absent, and
    /// IsRequestSuccessful defaults to false.
    /// </summary>
    public class SetPropertyStockPointList
    {
        [JsonProperty("ActionResult")]
        public ActionResult ActionResult { get; set; }

        [JsonProperty("ManagerKey")]
        public string ManagerKey { get; set; }

        /// <summary>
        /// This is a list even when one entity is returned, so callers index or search it rather
        /// than read a single map.
        /// </summary>
        [JsonProperty("EntityDataMap")]
        public List<EntityDataMap> EntityDataMap { get; set; }

        [JsonProperty("EntityDataSet")]
        public List<NewSalesEntityDataSet> EntityDataSet { get; set; }

        [JsonProperty("EntityVersion")]
        public string EntityVersion { get; set; }

        [JsonProperty("QueryUser")]
        public List<QueryUserClass> QueryUser { get; set; }

        [JsonProperty("DynamicMetadata")]
        public DynamicMetadataObject DynamicMetadata { get; set; }

        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }
    }
    /// <summary>
    /// ActionSuccessful is read independently of the envelope's IsRequestSuccessful, so both flags
    /// need checking. ActionMessage and ErrorID carry text and an identifier as strings.
    /// </summary>
    public class ActionResult
    {
        [JsonProperty("ActionSuccessful")]
        public bool ActionSuccessful { get; set; }

        [JsonProperty("ActionMessage")]
        public string ActionMessage { get; set; }

        [JsonProperty("ErrorID")]
        public string ErrorID { get; set; }

        [JsonProperty("NewEntityGuid")]
        public string NewEntityGuid { get; set; }

        [JsonProperty("NewEntityName")]
        public string NewEntityName { get; set; }

        /// <summary>
        /// ResultData and Data are plain strings, so any structured content inside them needs a
        /// second deserialization by the caller.
        /// </summary>
        [JsonProperty("ResultData")]
        public string ResultData { get; set; }

        [JsonProperty("PrintText")]
        public string PrintText { get; set; }

        /// <summary>
        /// Print images arrive as strings, not byte arrays, so any encoding in them must be decoded
        /// by the consumer.
        /// </summary>
        [JsonProperty("PrintImage")]
        public string PrintImage { get; set; }

        [JsonProperty("PrintImage_Large")]
        public string PrintImage_Large { get; set; }

        [JsonProperty("Data")]
        public string Data { get; set; }
    }
    /// <summary>
    /// A name/value pair with both parts as strings. EntityDataMap.Properties holds a list of
    /// these, and duplicate names in that list are kept, not merged.
    /// </summary>
    public class StockPointSetProperties
    {
        [JsonProperty("PropertyName")]
        public string PropertyName { get; set; }

        [JsonProperty("PropertyValue")]
        public string PropertyValue { get; set; }
    }

    /// <summary>
    /// Pairs an attribute name with a bool state for EntityDataMap.AttributeStates. Because it sits
    /// in a list, lookups by name are linear and duplicate names are kept.
    /// </summary>
    public class AttributeStates
    {
        [JsonProperty("AttributeName")]
        public string AttributeName { get; set; }

        [JsonProperty("State")]
        public bool State { get; set; }
    }

    
    /// <summary>
    /// Has the same Data.Table envelope shape as StockPointListforNewSale, but with
    /// ReferenceDocTable rows.
    /// </summary>
    public class ReferenceDocforNewSale
    {
        [JsonProperty("Data")]
        public ReferenceDocData Data { get; set; }

        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }
    }

    public class ReferenceDocData
    {
        [JsonProperty("Table")]
        public List<ReferenceDocTable> Table { get; set; }
    }

    /// <summary>
    /// Several JSON column names here contain spaces, such as "Supplier Invoice No". JsonProperty
    /// maps them onto identifiers, so editing the attribute text breaks binding while renaming the
    /// property does not.
    /// </summary>
    public class ReferenceDocTable
    {
        [JsonProperty("Supplier Invoice No")]
        public string SupplierInvoiceNo { get; set; }
         
        [JsonProperty("Supplier Invoice Date")]
        public string SupplierInvoiceDate { get; set; }

        [JsonProperty("CompanyID")]
        public string CompanyID { get; set; }

        [JsonProperty("Purchase Order")]
        public string PurchaseOrder { get; set; }
    }
    /// <summary>
    /// Wraps the AddedMetadatAttributes list, and binding depends on that key keeping exactly the
    /// spelling written here.
    /// </summary>
    public class DynamicMetadataObject
    {
        [JsonProperty("AddedMetadatAttributes")]
        public List<AddedMetadatAttributes> AddedMetadatAttributes { get; set; }
    }

    /// <summary>
    /// One added attribute: code, name, caption, entity and relation names, the data type as the
    /// string XmlDataType, and bool flags for virtual, dynamic, read-only, on-screen and in-print
    /// display.
    /// </summary>
    public class AddedMetadatAttributes
    {
        [JsonProperty("Code")]
        public string Code { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("IsVirtualField")]
        public bool IsVirtualField { get; set; }

        [JsonProperty("IsDynamic")]
        public bool IsDynamic { get; set; }

        [JsonProperty("DynamicInsertBeforeAttributeID")]
        public string DynamicInsertBeforeAttributeID { get; set; }

        [JsonProperty("XmlDataType")]
        public string XmlDataType { get; set; }

        [JsonProperty("RelationName")]
        public string RelationName { get; set; }

        [JsonProperty("EntityName")]
        public string EntityName { get; set; }

        [JsonProperty("AttributeID")]
        public string AttributeID { get; set; }

        [JsonProperty("Caption")]
        public string Caption { get; set; }

        [JsonProperty("ShowControl")]
        public bool ShowControl { get; set; }

        [JsonProperty("ReadOnly")]
        public bool ReadOnly { get; set; }

        [JsonProperty("ShowControlInPrint")]
        public bool ShowControlInPrint { get; set; }
    }
    /// <summary>
    /// SetPropertyStockPointList.EntityDataSet is a list of these, and each holds a CustomEntity111
    /// list, so rows sit two lists deep.
    /// </summary>
    public class NewSalesEntityDataSet
    {
        [JsonProperty("CustomEntity111")]
        public List<CustomEntity111> CustomEntity111 { get; set; }
    }

    /// <summary>
    /// Typing is mixed within a row. DocID and Discount are longs, while ID, ItemID, Qty and
    /// OriginalQty are strings. IsFOC and IsApplied are bools, but IsFoCApplicable, Select and
    /// IsEditable are strings.
    /// </summary>
    public class CustomEntity111
    {
        [JsonProperty("ID")]
        public string ID { get; set; }

        [JsonProperty("DocID")]
        public long DocID { get; set; }

        [JsonProperty("EntityType")]
        public string EntityType { get; set; }

        [JsonProperty("SchemeID")]
        public string SchemeID { get; set; }
        [JsonProperty("SchemeCode")]
        public string SchemeCode { get; set; }

        [JsonProperty("SchemeName")]
        public string SchemeName { get; set; }

        [JsonProperty("ItemID")]
        public string ItemID { get; set; }

        [JsonProperty("IsFOC")]
        public bool IsFOC { get; set; }

        [JsonProperty("IsApplied")]
        public bool IsApplied { get; set; }

        [JsonProperty("Discount")]
        public long Discount { get; set; }

        [JsonProperty("EffectiveFrom")]
        public string EffectiveFrom { get; set; }

        [JsonProperty("EffectiveTo")]
        public string EffectiveTo { get; set; }

        [JsonProperty("CustomerID")]
        public string CustomerID { get; set; }

        [JsonProperty("IsFoCApplicable")]
        public string IsFoCApplicable { get; set; }

        [JsonProperty("Select")]
        public string Select { get; set; }

        [JsonProperty("IsEditable")]
        public string IsEditable { get; set; }

        [JsonProperty("OriginalQty")]
        public string OriginalQty { get; set; }

        [JsonProperty("Qty")]
        public string Qty { get; set; }

        /// <summary>
        /// EntityState is text, not an enum, so its values are compared as strings.
        /// </summary>
        [JsonProperty("EntityState")]
        public string EntityState { get; set; }

        [JsonProperty("GUID")]
        public string GUID { get; set; }
    }

    /// <summary>
    /// Carries a message and title tied to an entity guid and a query id, all held as strings.
    /// </summary>
    public class QueryUserClass
    {
        [JsonProperty("EntityGuid")]
        public string EntityGuid { get; set; }

        [JsonProperty("QueryID")]
        public string QueryID { get; set; }

        [JsonProperty("Message")]
        public string Message { get; set; }

        [JsonProperty("Title")]
        public string Title { get; set; }
    }

}
