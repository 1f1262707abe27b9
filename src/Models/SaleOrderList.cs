/*
 * Defines the picklist JSON models: a set-property envelope with its action result, a wrapper
 * whose Data.Table list holds picklist or sale-order rows, a sale allocation request line, and a
 * picklist material line. Data is reached through the nesting; for example
 * SaleOrderListforNewPickList.Data.Table[i] is one PickListTable row, and
 * SetPropertyPicklistList.ActionResult holds the outcome of an action. Most quantities and amounts
 * are strings, so arithmetic needs parsing first. The material line binds several bare-digit and
 * RATE-n JSON keys to named properties.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
  
namespace MelvoBex.Models
{
    public partial class SetPropertyPicklistList
    {
        /// <summary>
        /// Nested result whose ActionSuccessful is a separate flag from IsRequestSuccessful below;
        /// each defaults to false when missing, and one being true says nothing about the other.
        /// </summary>
        [JsonProperty("ActionResult")]
        public PicklistActionResult ActionResult { get; set; }

        [JsonProperty("ManagerKey")]
        public string ManagerKey { get; set; }

        [JsonProperty("EntityVersion")]
        public string EntityVersion { get; set; }

        [JsonProperty("QueryUser")]
        public List<QueryUserClass> QueryUser { get; set; }

        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }

        /// <summary>
        /// Null when the key is absent; an empty JSON array gives an empty list instead.
        /// </summary>
        [JsonProperty("EntityDataMap")]
        public List<PickListEntityDataMap> EntityDataMap { get; set; }
    }

    public partial class PicklistActionResult
    {
        [JsonProperty("ActionSuccessful")]
        public bool ActionSuccessful { get; set; }

        [JsonProperty("ActionMessage")]
        public string ActionMessage { get; set; }

        [JsonProperty("ErrorID")]
        public string ErrorID { get; set; }

        /// <summary>
        /// Held as text, not parsed as a Guid, so any string is accepted.
        /// </summary>
        [JsonProperty("NewEntityGuid")]
        public string NewEntityGuid { get; set; }

        [JsonProperty("NewEntityName")]
        public string NewEntityName { get; set; }

        /// <summary>
        /// Declared as string, so the payload must send text here; a JSON object or array under
        /// this key fails deserialization, and the same holds for Data below.
        /// </summary>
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


    public partial class DynamicMetadata
    {
    }

    public partial class SaleOrderListforNewPickList
    {
        /// <summary>
        /// Rows sit one level down, in Data.Table; a missing Data key leaves Data null, so reaching
        /// Table needs a null check first.
        /// </summary>
        [JsonProperty("Data")]
        public PickListtData Data { get; set; }

        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }
    }

    public partial class PickListtData
    {
        /// <summary>
        /// Bound to the JSON key Table; null when absent, empty when the payload sends an empty
        /// array.
        /// </summary>
        [JsonProperty("Table")]
        public List<PickListTable> Table { get; set; }
    }

    public partial class PickListTable
    {
        /// <summary>
        /// ID, ItemGroupType and RowNumber are the only numeric fields in this row type; a JSON
        /// null in any of them throws on read.
        /// </summary>
        [JsonProperty("ID")]
        public long ID { get; set; }

        [JsonProperty("DocType")]
        public string DocType { get; set; }

        [JsonProperty("DocName")]
        public string DocName { get; set; }

        [JsonProperty("DocumentName")]
        public string DocumentName { get; set; }

        [JsonProperty("DocumentDate")]
        public string DocumentDate { get; set; }

        /// <summary>
        /// CompanyID is a string here but a long in SaleAllocationReqDocument, so joining the two
        /// needs a conversion.
        /// </summary>
        [JsonProperty("CompanyID")]
        public string CompanyID { get; set; }

        [JsonProperty("SaleOrder")]
        public string SaleOrder { get; set; }

        [JsonProperty("SaleOrderDate")]
        public string SaleOrderDate { get; set; }

        [JsonProperty("Customer")]
        public string Customer { get; set; }

        [JsonProperty("Mobile")]
        public string Mobile { get; set; }

        [JsonProperty("City")]
        public string City { get; set; }

        [JsonProperty("CreateFrom")]
        public string CreateFrom { get; set; }

        /// <summary>
        /// A long, whereas SaleAllocationReqDocument.AllowedItemGroupType is a string, so comparing
        /// them needs parsing.
        /// </summary>
        [JsonProperty("ItemGroupType")]
        public long ItemGroupType { get; set; }

        [JsonProperty("RowNumber")]
        public long RowNumber { get; set; }

        [JsonProperty("Code")]
        public string Code { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("BranchID")]
        public string BranchID { get; set; }

        [JsonProperty("FromDate")]
        public string FromDate { get; set; }

        [JsonProperty("ToDate")]
        public string ToDate { get; set; }

        [JsonProperty("DepartmentID")]
        public string DepartmentID { get; set; }

        [JsonProperty("Picklist")]
        public string Picklist { get; set; }

        [JsonProperty("ViewID")]
        public string ViewID { get; set; }

        [JsonProperty("EntityType")]
        public string EntityType { get; set; }

        [JsonProperty("DocDate")]
        public string DocDate { get; set; }

        [JsonProperty("CreditContactCode")]
        public string CreditContactCode { get; set; }

        [JsonProperty("ContactName")]
        public string ContactName { get; set; }

        [JsonProperty("AccountName")]
        public string AccountName { get; set; }

        [JsonProperty("LineAccount")]
        public string LineAccount { get; set; }

        /// <summary>
        /// An amount kept as text; summing rows means parsing each value, and culture-specific
        /// formats are not handled here.
        /// </summary>
        [JsonProperty("TotalAmount")]
        public string TotalAmount { get; set; }
    }

    public partial class ViewEditSaleAllocationReqLine
    {
        /// <summary>
        /// DocID, ItemID, UomID and ID are longs, so each must be a JSON number or numeric string;
        /// null throws.
        /// </summary>
        [JsonProperty("DocID")]
        public long DocID { get; set; }

        [JsonProperty("ItemID")]
        public long ItemID { get; set; }

        [JsonProperty("ItemDescription")]
        public string ItemDescription { get; set; }

        [JsonProperty("PicklistAmount")]
        public string PicklistAmount { get; set; }

        [JsonProperty("UnderPickedQty")]
        public string UnderPickedQty { get; set; }

        [JsonProperty("UomID")]
        public long UomID { get; set; }

        [JsonProperty("RequirementDate")]
        public string RequirementDate { get; set; }

        [JsonProperty("ItemCode")]
        public string ItemCode { get; set; }

        [JsonProperty("ItemName")]
        public string ItemName { get; set; }

        /// <summary>
        /// A long here but a string in PicklistMaterialList, so the same key has different types in
        /// the two line models.
        /// </summary>
        [JsonProperty("QtyCancelled")]
        public long QtyCancelled { get; set; }

        [JsonProperty("ID")]
        public long ID { get; set; }

        [JsonProperty("UomName")]
        public string UomName { get; set; }

        [JsonProperty("ApplicableUoms")]
        public string ApplicableUoms { get; set; }

        [JsonProperty("QtyOnHandByItem")]
        public long QtyOnHandByItem { get; set; }

        [JsonProperty("QtyProjectedByItem")]
        public long QtyProjectedByItem { get; set; }

        [JsonProperty("RemainingQty")]
        public string RemainingQty { get; set; }

        /// <summary>
        /// A long here, while SaleAllocationReqDocument.PicklistStatus is a string; code that
        /// copies status between them must convert.
        /// </summary>
        [JsonProperty("PicklistStatus")]
        public long PicklistStatus { get; set; }

        [JsonProperty("CancellationRemarks")]
        public string CancellationRemarks { get; set; }

        /// <summary>
        /// Qty and RemainingQty are strings while PendingQty and QtyOnHandByItem are longs, so
        /// quantities in one line do not share a type.
        /// </summary>
        [JsonProperty("Qty")]
        public string Qty { get; set; }

        [JsonProperty("GenericItemCode")]
        public string GenericItemCode { get; set; }

        /// <summary>
        /// A bool, so the payload must send true or false; null throws, and a missing key gives
        /// false.
        /// </summary>
        [JsonProperty("IsGenericCode")]
        public bool IsGenericCode { get; set; }

        [JsonProperty("GenericItemId")]
        public long GenericItemId { get; set; }

        [JsonProperty("GenericMaterialName")]
        public string GenericMaterialName { get; set; }

        [JsonProperty("GenericMaterialDescription")]
        public string GenericMaterialDescription { get; set; }

        [JsonProperty("PendingQty")]
        public long PendingQty { get; set; }

        [JsonProperty("Volume")]
        public string Volume { get; set; }

        [JsonProperty("SaleRate")]
        public string SaleRate { get; set; }

        [JsonProperty("TotalNetWeight")]
        public string TotalNetWeight { get; set; }

        [JsonProperty("UOMCode")]
        public string UOMCode { get; set; }

        /// <summary>
        /// A string although ID is a long, so linking a child to its parent line needs parsing.
        /// </summary>
        [JsonProperty("ParentLineID")]
        public string ParentLineID { get; set; }

        [JsonProperty("BaseItemCode")]
        public string BaseItemCode { get; set; }
    }

    public partial class PicklistMaterialList
    {
        [JsonProperty("ItemCode")]
        public string ItemCode { get; set; }

        [JsonProperty("ItemName")]
        public string ItemName { get; set; }

        [JsonProperty("GenericItemCode")]
        public string GenericItemCode { get; set; }

        [JsonProperty("BaseItemCode")]
        public string BaseItemCode { get; set; }

        [JsonProperty("GenericMaterialDescription")]
        public string GenericMaterialDescription { get; set; }

        [JsonProperty("ItemDescription")]
        public string ItemDescription { get; set; }

        [JsonProperty("UomName")]
        public string UomName { get; set; }

        [JsonProperty("LocationCode")]
        public string LocationCode { get; set; }

        [JsonProperty("Qty")]
        public string Qty { get; set; }

        [JsonProperty("PRetApprovedQty")]
        public string PRetApprovedQty { get; set; }

        [JsonProperty("PendingQty")]
        public string PendingQty { get; set; }

        [JsonProperty("SupplierInvoiceQty")]
        public string SupplierInvoiceQty { get; set; }

        [JsonProperty("ReceivedQty")]
        public string ReceivedQty { get; set; }

        [JsonProperty("QtyExcess")]
        public string QtyExcess { get; set; }

        [JsonProperty("QtyDamaged")]
        public string QtyDamaged { get; set; }

        [JsonProperty("BatchNo")]
        public string BatchNo { get; set; }

        [JsonProperty("QtyShortage")]
        public string QtyShortage { get; set; }

        [JsonProperty("UnderPickedQty")]
        public string UnderPickedQty { get; set; }

        /// <summary>
        /// JSON keys that are bare digits cannot be C# identifiers, so each is bound to a named
        /// property through JsonProperty. Renaming the property leaves the wire key unchanged,
        /// while editing the attribute string changes which key is read.
        /// </summary>
        [JsonProperty("9")]
        public string DBMargin { get; set; }

        [JsonProperty("PicklistAmount")]
        public string PicklistAmount { get; set; }

        [JsonProperty("HSNSACCode")]
        public string HSNSACCode { get; set; }

        [JsonProperty("CashDiscount")]
        public string CashDiscount { get; set; }

        [JsonProperty("Rate")]
        public string Rate { get; set; }

        /// <summary>
        /// SchemeDiscount reads the key SchemeDiscount, while SchemeDiscount6 below reads the key
        /// 6. Two properties may not share one JsonProperty name in a class, or Newtonsoft throws
        /// when it builds the contract.
        /// </summary>
        [JsonProperty("SchemeDiscount")]
        public string SchemeDiscount { get; set; }

        [JsonProperty("AccountName")]
        public string AccountName { get; set; }

        [JsonProperty("OrderedQty")]
        public string OrderedQty { get; set; }

        [JsonProperty("ReasonForDamage")]
        public string ReasonForDamage { get; set; }

        /// <summary>
        /// RATE-1 contains a hyphen, which is not legal in a C# identifier, so it is bound to
        /// RATE1. The keys "RATE-1" and "1" are distinct and fill different properties.
        /// </summary>
        [JsonProperty("RATE-1")]
        public string RATE1 { get; set; }

        [JsonProperty("TotalAmount")]
        public string TotalAmount { get; set; }

        [JsonProperty("DocumentAmount")]
        public string DocumentAmount { get; set; }

        [JsonProperty("RemainingQty")]
        public string RemainingQty { get; set; }

        [JsonProperty("ReturnReason")]
        public string ReturnReason { get; set; }

        [JsonProperty("AccountCode")]
        public string AccountCode { get; set; }

        [JsonProperty("1")]
        public string CGSTPer { get; set; }

        [JsonProperty("2")]
        public string CGSTUGSTPer { get; set; }

        [JsonProperty("RATE-2")]
        public string RATE2 { get; set; }

        [JsonProperty("10")]
        public string VAT { get; set; }

        [JsonProperty("RATE-10")]
        public string VAT10 { get; set; }

        [JsonProperty("CancellationType")]
        public string CancellationType { get; set; }

        [JsonProperty("CancellationRemarks")]
        public string CancellationRemarks { get; set; }

        [JsonProperty("QtyCancelled")]
        public string QtyCancelled { get; set; }

        /// <summary>
        /// IsGenericCode and ConsiderGenericMaterial are the only non-string members here; a JSON
        /// null in either throws, while a missing key leaves false.
        /// </summary>
        [JsonProperty("IsGenericCode")]
        public bool IsGenericCode { get; set; }

        [JsonProperty("ConsiderGenericMaterial")]
        public bool ConsiderGenericMaterial { get; set; }

        /// <summary>
        /// Held as text and not parsed, so any string is accepted.
        /// </summary>
        [JsonProperty("GUID")]
        public string GUID { get; set; }

        [JsonProperty("11")]
        public string Roundoff { get; set; }

        [JsonProperty("QtyOnHandByItem")]
        public string QtyOnHandByItem { get; set; }

        [JsonProperty("QtyAvailabledByItem")]
        public string QtyAvailabledByItem { get; set; }

        [JsonProperty("QtyPending")]
        public string QtyPending { get; set; }

        [JsonProperty("VirtualQty")]
        public string VirtualQty { get; set; }

        [JsonProperty("RATE-7")]
        public string RATE7 { get; set; }

        [JsonProperty("7")]
        public string HODiscount { get; set; }

        [JsonProperty("RATE-5")]
        public string RATE5 { get; set; }

        [JsonProperty("5")]
        public string CDDiscount { get; set; }

        [JsonProperty("8")]
        public string ProjectDiscount { get; set; }

        [JsonProperty("6")]
        public string SchemeDiscount6 { get; set; }

        /// <summary>
        /// Key 3 and key RATE-3 go to separate properties, so a payload may carry either without
        /// the other; this class does not check them against each other.
        /// </summary>
        [JsonProperty("3")]
        public string IGST { get; set; }

        [JsonProperty("RATE-3")]
        public string IGSTPer { get; set; }
    }
}
