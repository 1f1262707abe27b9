/*
 * Describes the JSON shape of sales invoice records read and written through Newtonsoft.Json, plus
 * a three-level wrapper for a table reply: InvoiceTableList holds an InvoiceTableData, which holds
 * a list of TableList rows. SalesInvoice opts in to serialization, so only its attributed
 * properties take part. The three wrapper classes use the default mode, in which every public
 * property takes part and the attribute only fixes the key. Many amounts, dates and flags are
 * strings and keep the reply's text without conversion, while identifiers and type codes are long.
 * A key absent from the JSON leaves its property at the default of 0, false or null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;

namespace MelvoBex.Models
{
    /// <summary>
    /// With opt-in serialization a property added here without a JsonProperty attribute is neither
    /// read nor written, so each new mapped field needs its own attribute.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]

    public class SalesInvoice
    {

        /// <summary>
        /// Keys are matched by exact case first and then ignoring case; a JSON null for any long or
        /// bool property on this class fails deserialization, since those types cannot hold null.
        /// </summary>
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

        /// <summary>
        /// DocName and DocDate use keys without spaces, while the spaced keys "Document Name" and
        /// "Document Date" further down fill DocumentName and DocumentDate, so the two pairs are
        /// filled independently.
        /// </summary>
        [JsonProperty("DocName")]
        public string DocName { get; set; }

        [JsonProperty("DocDate")]
        public string DocDate { get; set; }

        [JsonProperty("PaymentTermName")]
        public string PaymentTermName { get; set; }

        [JsonProperty("CompanyID")]
        public long CompanyID { get; set; }

        [JsonProperty("BranchID")]
        public long BranchID { get; set; }

        [JsonProperty("BranchName")]
        public string BranchName { get; set; }

        [JsonProperty("LineID")]
        public long LineID { get; set; }

        [JsonProperty("AccountID")]
        public long AccountID { get; set; }

        /// <summary>
        /// ContactID is a string here while AccountID beside it is a long, so a numeric contact
        /// value in the reply is kept as its text.
        /// </summary>
        [JsonProperty("ContactID")]
        public string ContactID { get; set; }

        [JsonProperty("OriginatedIn")]
        public long OriginatedIn { get; set; }

        [JsonProperty("DenominatedIn")]
        public long DenominatedIn { get; set; }

        [JsonProperty("AccountCode")]
        public string AccountCode { get; set; }

        [JsonProperty("AccountName")]
        public string AccountName { get; set; }

        [JsonProperty("CompanyName")]
        public string CompanyName { get; set; }

        [JsonProperty("CompanyContactBothAddress")]
        public string CompanyContactBothAddress { get; set; }

        [JsonProperty("CompanyContact")]
        public long CompanyContact { get; set; }

        [JsonProperty("GSTNumber")]
        public string GSTNumber { get; set; }

        [JsonProperty("IsBranchDealer")]
        public bool IsBranchDealer { get; set; }

        [JsonProperty("IgnoreCustomerGSTIN")]
        public bool IgnoreCustomerGSTIN { get; set; }

        [JsonProperty("POSRequiredForIntraState")]
        public bool POSRequiredForIntraState { get; set; }

        [JsonProperty("POSType")]
        public long POSType { get; set; }

        [JsonProperty("FenbelixInvoiceNo")]
        public string FenbelixInvoiceNo { get; set; }

        [JsonProperty("IsApprove")]
        public bool IsApprove { get; set; }

        [JsonProperty("IsReject")]
        public bool IsReject { get; set; }

        /// <summary>
        /// Monetary and balance values such as this one are strings, so they keep whatever
        /// formatting the reply sends and need parsing before any arithmetic.
        /// </summary>
        [JsonProperty("LedgerBalance")]
        public string LedgerBalance { get; set; }

        /// <summary>
        /// This flag is a string, not a bool, so callers compare its text rather than test it
        /// directly.
        /// </summary>
        [JsonProperty("IsPicklistCreated")]
        public string IsPicklistCreated { get; set; }

        [JsonProperty("POSName")]
        public string POSName { get; set; }

        [JsonProperty("CompanyCode")]
        public long CompanyCode { get; set; }

        [JsonProperty("CompanyGSTNumber")]
        public string CompanyGSTNumber { get; set; }

        [JsonProperty("CompanyContactID")]
        public long CompanyContactID { get; set; }

        [JsonProperty("CompanyContactCode")]
        public long CompanyContactCode { get; set; }

        [JsonProperty("CompanyContactName")]
        public string CompanyContactName { get; set; }

        /// <summary>
        /// A key containing a space cannot be a C# name, so the attribute maps "Document Name" onto
        /// DocumentName; the same holds for the next three properties.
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
        /// PickListCreateFrom and PicklistCreateFrom near the end differ only in the case of one
        /// letter; each is filled by its exact-case key, and the case-insensitive fallback applies
        /// only to a key matching neither exactly.
        /// </summary>
        [JsonProperty("PickListCreateFrom")]
        public string PickListCreateFrom { get; set; }

        [JsonProperty("RowNumber")]
        public string RowNumber { get; set; }

        [JsonProperty("CompanyStateCode")]
        public string CompanyStateCode { get; set; }

        [JsonProperty("AccountType")]
        public long AccountType { get; set; }

        /// <summary>
        /// LedgerType is a string here but a long on TableList below, so the same key is read
        /// differently depending on which class receives the reply.
        /// </summary>
        [JsonProperty("LedgerType")]
        public string LedgerType { get; set; }

        [JsonProperty("IsSubLedger")]
        public bool IsSubLedger { get; set; }

        [JsonProperty("BranchCode")]
        public string BranchCode { get; set; }

        [JsonProperty("BranchContactID")]
        public long BranchContactID { get; set; }

        [JsonProperty("BranchContactCode")]
        public long BranchContactCode { get; set; }

        [JsonProperty("BranchContactName")]
        public string BranchContactName { get; set; }

        [JsonProperty("BusinessUnitCode")]
        public string BusinessUnitCode { get; set; }

        [JsonProperty("BusinessUnitName")]
        public string BusinessUnitName { get; set; }

        [JsonProperty("BUContactID")]
        public long BUContactID { get; set; }

        [JsonProperty("BUContactCode")]
        public long BUContactCode { get; set; }

        [JsonProperty("BUContactName")]
        public string BUContactName { get; set; }

        [JsonProperty("BUContactBothAddress")]
        public string BUContactBothAddress { get; set; }

        [JsonProperty("PriceGroupType")]
        public long PriceGroupType { get; set; }

        [JsonProperty("AdjustmentDetails")]
        public string AdjustmentDetails { get; set; }

        [JsonProperty("AllowViewID")]
        public string AllowViewID { get; set; }

        [JsonProperty("DiscountVoucherAmount")]
        public string DiscountVoucherAmount { get; set; }

        [JsonProperty("SchemeAmount")]
        public string SchemeAmount { get; set; }

                [JsonProperty("DocumentAmount")]
        public string DocumentAmount { get; set; }

        [JsonProperty("TotalAmount")]
        public string TotalAmount { get; set; }

        [JsonProperty("TotalTax")]
        public string TotalTax { get; set; }

        [JsonProperty("SODocType")]
        public long SODocType { get; set; }

        [JsonProperty("DefaultDocType")]
        public long DefaultDocType { get; set; }

        /// <summary>
        /// AllowedDocType is a string while DefaultDocType above is a long, so comparing the two
        /// needs a conversion of one of them.
        /// </summary>
        [JsonProperty("AllowedDocType")]
        public string AllowedDocType { get; set; }

        [JsonProperty("AllowedItemGroupType")]
        public long AllowedItemGroupType { get; set; }

        [JsonProperty("InternalDocType")]
        public string InternalDocType { get; set; }

        [JsonProperty("AllowedLedgerType")]
        public string AllowedLedgerType { get; set; }

        [JsonProperty("InvoiceType")]
        public long InvoiceType { get; set; }

        [JsonProperty("AllowedGSTAccountViews")]
        public string AllowedGSTAccountViews { get; set; }

        [JsonProperty("ShipToPartyNo")]
        public string ShipToPartyNo { get; set; }

        [JsonProperty("AllowedInvoiceType")]
        public string AllowedInvoiceType { get; set; }

        [JsonProperty("TaxID")]
        public string TaxID { get; set; }

        [JsonProperty("ViewID")]
        public string ViewID { get; set; }


        [JsonProperty("CreationDate")]
        public string CreationDate { get; set; }

        [JsonProperty("SalesPersonName")]
        public string SalesPersonName { get; set; }

        [JsonProperty("CustomerGSTIN")]
        public string CustomerGSTIN { get; set; }

        [JsonProperty("ContactName")]
        public string ContactName { get; set; }

        [JsonProperty("ContactCode")]
        public string ContactCode { get; set; }

        [JsonProperty("StatusName")]
        public string StatusName { get; set; }

        [JsonProperty("ContactCreditLimit")]
        public string ContactCreditLimit { get; set; }

        [JsonProperty("BillingTypeName")]
        public string BillingTypeName { get; set; }

        [JsonProperty("ContactCard")]
        public string ContactCard { get; set; }


        /// <summary>
        /// Mapped to the JSON key "11" rather than to its own name, so it is filled only from a key
        /// with that exact text and is written back under it.
        /// </summary>
        [JsonProperty("11")]
        public string roundOffAMT { get; set; }

        [JsonProperty("PicklistCreateFrom")]
        public string PicklistCreateFrom { get; set; }

        [JsonProperty("DueDate")]
        public string DueDate { get; set; }
    }

    /// <summary>
    /// No opt-in attribute here, so every public property would serialize even without its
    /// attribute; the attributes only name the keys.
    /// </summary>
    public class InvoiceTableList
    {

        [JsonProperty("Data")]
        public InvoiceTableData Data { get; set; }

        /// <summary>
        /// Stays false when the key is absent, so a reply without it reads as unsuccessful.
        /// </summary>
        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }

    }

    public class InvoiceTableData
    {
        /// <summary>
        /// Null when the key is missing or null, and an empty list for an empty JSON array, so code
        /// iterating it meets null in the first case.
        /// </summary>
        [JsonProperty("Table")]
        public List<TableList> Table { get; set; }

    }

    public class TableList
    {
        [JsonProperty("ID")]
        public long ID { get; set; }

        [JsonProperty("Code")]
        public string Code { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Description")]
        public string Description { get; set; }

        [JsonProperty("CompanyID")]
        public long CompanyID { get; set; }

        [JsonProperty("IsSubLedger")]
        public bool IsSubLedger { get; set; }

        /// <summary>
        /// Held as a long here, so non-numeric LedgerType text that SalesInvoice would accept makes
        /// this row fail to deserialize.
        /// </summary>
        [JsonProperty("LedgerType")]
        public long LedgerType { get; set; }

        [JsonProperty("AccountType")]
        public long AccountType { get; set; }
    }

}
