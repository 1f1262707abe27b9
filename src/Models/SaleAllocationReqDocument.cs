/*
 * Carries the header of a sale allocation request document as flat JSON fields: numbering, dates,
 * branch, company, contact, tax and attachment data. Each property binds to a JSON key of the same
 * spelling, and all public properties are serialized under Newtonsoft's default opt-out rule.
 * Dates, flags and most codes are kept as raw strings, so reading checks no format or range; only
 * the long fields are converted on read.
 */
using Newtonsoft.Json;

namespace MelvoBex.Models
{
    public partial class SaleAllocationReqDocument
    {
        /// <summary>
        /// A string rather than a bool, so the payload text is kept unchanged and callers compare
        /// text instead of testing a flag.
        /// </summary>
        [JsonProperty("CancelDocument")]
        public string CancelDocument { get; set; }

        [JsonProperty("ValidateFOC")]
        public string ValidateFOC { get; set; }

        /// <summary>
        /// A numeric field: a JSON null here makes Newtonsoft throw during deserialization, while a
        /// missing key leaves 0. PickListTable.DocType in SaleOrderList.cs holds the same key as a
        /// string, so values moved between the two need converting.
        /// </summary>
        [JsonProperty("DocType")]
        public long DocType { get; set; }

        [JsonProperty("DefaultDocType")]
        public string DefaultDocType { get; set; }

        [JsonProperty("AllowedDocType")]
        public string AllowedDocType { get; set; }

        [JsonProperty("AllowedItemGroupType")]
        public string AllowedItemGroupType { get; set; }

        /// <summary>
        /// Kept as text, so any date check or comparison needs parsing by the caller; ordering
        /// these strings orders characters, not dates.
        /// </summary>
        [JsonProperty("DocDate")]
        public string DocDate { get; set; }

        [JsonProperty("ViewID")]
        public long ViewID { get; set; }

        [JsonProperty("CreationDate")]
        public string CreationDate { get; set; }

        [JsonProperty("DocSeries")]
        public long DocSeries { get; set; }

        [JsonProperty("DocNo")]
        public long DocNo { get; set; }

        [JsonProperty("DocName")]
        public string DocName { get; set; }

        [JsonProperty("ReqValidityDate")]
        public string ReqValidityDate { get; set; }

        /// <summary>
        /// A long here, but PickListTable.BranchID is a string, so matching rows against this
        /// header needs a conversion on one side.
        /// </summary>
        [JsonProperty("BranchID")]
        public long BranchID { get; set; }

        [JsonProperty("RequestingContactID")]
        public string RequestingContactID { get; set; }

        [JsonProperty("ShipToAddressID")]
        public string ShipToAddressID { get; set; }

        [JsonProperty("ReferenceNo")]
        public string ReferenceNo { get; set; }

        [JsonProperty("HoldCode")]
        public string HoldCode { get; set; }

        [JsonProperty("ID")]
        public long ID { get; set; }

        [JsonProperty("CompanyID")]
        public long CompanyID { get; set; }

        [JsonProperty("Note")]
        public string Note { get; set; }

        [JsonProperty("StatusName")]
        public string StatusName { get; set; }

        [JsonProperty("Priority")]
        public string Priority { get; set; }

        [JsonProperty("RequirementDate")]
        public string RequirementDate { get; set; }

        [JsonProperty("ExternalDocName")]
        public string ExternalDocName { get; set; }

        [JsonProperty("ExternalDocDate")]
        public string ExternalDocDate { get; set; }

        [JsonProperty("BranchName")]
        public string BranchName { get; set; }

        [JsonProperty("RequestingContactName")]
        public string RequestingContactName { get; set; }

        [JsonProperty("ExternalCode")]
        public string ExternalCode { get; set; }

        [JsonProperty("LegacyCode")]
        public string LegacyCode { get; set; }

        [JsonProperty("CompanyName")]
        public string CompanyName { get; set; }

        [JsonProperty("CompanyContactBothAddress")]
        public string CompanyContactBothAddress { get; set; }

        [JsonProperty("PriorityName")]
        public string PriorityName { get; set; }

        [JsonProperty("EntityCreateFrom")]
        public string EntityCreateFrom { get; set; }

        [JsonProperty("BranchContactAttachment")]
        public string BranchContactAttachment { get; set; }

        /// <summary>
        /// Kept as one string; this class does no splitting into separate branch IDs.
        /// </summary>
        [JsonProperty("AuthorisedBranchIDs")]
        public string AuthorisedBranchIDs { get; set; }

        [JsonProperty("CompanyTaxType1")]
        public string CompanyTaxType1 { get; set; }

        [JsonProperty("CompanyTaxType2")]
        public string CompanyTaxType2 { get; set; }

        [JsonProperty("CompanyTaxDate1")]
        public string CompanyTaxDate1 { get; set; }

        [JsonProperty("CompanyTaxDate2")]
        public string CompanyTaxDate2 { get; set; }

        [JsonProperty("CompanyContactAttachment")]
        public string CompanyContactAttachment { get; set; }

        /// <summary>
        /// ContactID is a string whereas CompanyContactID below is a long, so the two cannot be
        /// compared directly.
        /// </summary>
        [JsonProperty("ContactID")]
        public string ContactID { get; set; }

        [JsonProperty("ContactCard")]
        public string ContactCard { get; set; }

        [JsonProperty("ContactName")]
        public string ContactName { get; set; }

        [JsonProperty("ContactTaxType5")]
        public string ContactTaxType5 { get; set; }

        [JsonProperty("ContactCode")]
        public string ContactCode { get; set; }

        [JsonProperty("PicklistStatus")]
        public string PicklistStatus { get; set; }

        [JsonProperty("CreateFrom")]
        public string CreateFrom { get; set; }

        [JsonProperty("NoteCard")]
        public string NoteCard { get; set; }

        [JsonProperty("SalesPersonName")]
        public string SalesPersonName { get; set; }

        /// <summary>
        /// A count held as text; numeric use needs parsing, and a missing key leaves null rather
        /// than 0.
        /// </summary>
        [JsonProperty("LineCount")]
        public string LineCount { get; set; }

        [JsonProperty("Attachment")]
        public string Attachment { get; set; }

        /// <summary>
        /// File name, file ID and the attachment value arrive as three independent strings; nothing
        /// here keeps them consistent with each other.
        /// </summary>
        [JsonProperty("HeaderAttachment_FileName")]
        public string HeaderAttachment_FileName { get; set; }

        [JsonProperty("HeaderAttachment_FileID")]
        public string HeaderAttachment_FileID { get; set; }

        [JsonProperty("HeaderAttachment")]
        public string HeaderAttachment { get; set; }

        [JsonProperty("CompanyTaxType5")]
        public string CompanyTaxType5 { get; set; }

        [JsonProperty("CompanyCode")]
        public string CompanyCode { get; set; }

        [JsonProperty("CompanyGSTNumber")]
        public string CompanyGSTNumber { get; set; }

        /// <summary>
        /// Unlike the other contact fields this is a long, so a null in the payload throws and an
        /// absent key gives 0.
        /// </summary>
        [JsonProperty("CompanyContactID")]
        public long CompanyContactID { get; set; }

        [JsonProperty("CompanyContactCode")]
        public string CompanyContactCode { get; set; }

        [JsonProperty("CompanyContactName")]
        public string CompanyContactName { get; set; }

        [JsonProperty("CompanyStateCode")]
        public string CompanyStateCode { get; set; }
    }
}
