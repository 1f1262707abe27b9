/*
 * Describes a sales order list reply for Newtonsoft.Json: SalesOrderList wraps a Data object whose
 * Table key holds the order rows. Only SalesOrderList opts in to serialization; Data and Table use
 * the default mode, in which every public property takes part. Keys missing from a reply leave
 * defaults of 0, false or null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelvoBex.Models
{
    [JsonObject(MemberSerialization.OptIn)]

    public class SalesOrderList
    {

        [JsonProperty("Data")]
        public Data Data { get; set; }

        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }

    }
    public class Data
    {
        /// <summary>
        /// Null when the reply has no Table key, and empty for an empty array.
        /// </summary>
        [JsonProperty("Table")]
        public List<Table> Table { get; set; }

    }

    /// <summary>
    /// One sales order row; TotalAmount is a decimal, so a fractional amount in the reply reads as
    /// it is sent.
    /// </summary>
    public class Table
    {
        [JsonProperty("ID")]
        public long ID { get; set; }

        /// <summary>
        /// ViewID and ContactID are long here but strings on SalesInvoice, so a reply carrying
        /// non-numeric text for them fails on this class.
        /// </summary>
        [JsonProperty("ViewID")]
        public long ViewID { get; set; }

        [JsonProperty("EntityType")]
        public long EntityType { get; set; }

        [JsonProperty("DocName")]
        public string DocName { get; set; }

        [JsonProperty("DocDate")]
        public string DocDate { get; set; }

        [JsonProperty("BranchID")]
        public long BranchID { get; set; }

        [JsonProperty("SalesPersonID")]
        public long SalesPersonID { get; set; }

        [JsonProperty("ContactID")]
        public long ContactID { get; set; }

        [JsonProperty("RequestedDate")]
        public string RequestedDate { get; set; }

        [JsonProperty("PromisedDate")]
        public string PromisedDate { get; set; }

        [JsonProperty("ValidityDate")]
        public string ValidityDate { get; set; }

        [JsonProperty("CompanyID")]
        public long CompanyID { get; set; }

        /// <summary>
        /// ContactPersonID is a string while ContactID above is a long, so it keeps its text as
        /// received.
        /// </summary>
        [JsonProperty("ContactPersonID")]
        public string ContactPersonID { get; set; }

        [JsonProperty("BranchName")]
        public string BranchName { get; set; }

        [JsonProperty("SalesPersonName")]
        public string SalesPersonName { get; set; }

        [JsonProperty("ContactName")]
        public string ContactName { get; set; }

        [JsonProperty("CompanyName")]
        public string CompanyName { get; set; }

        /// <summary>
        /// A JSON null here fails deserialization because decimal cannot hold null; a missing key
        /// leaves 0.
        /// </summary>
        [JsonProperty("TotalAmount")]
        public decimal TotalAmount { get; set; }

        [JsonProperty("CreateFrom")]
        public string CreateFrom { get; set; }

        [JsonProperty("FenbelixStatusName")]
        public string FenbelixStatusName { get; set; }

        [JsonProperty("StatusName")]
        public string StatusName { get; set; }

        [JsonProperty("RowNumber")]
        public string RowNumber { get; set; }

        /// <summary>
        /// IsClosed stays false when the key is absent, so an order without it reads as not closed.
        /// </summary>
        [JsonProperty("IsClosed")]
        public bool IsClosed { get; set; }

        [JsonProperty("ReqValidityDate")]
        public string ReqValidityDate { get; set; }

        [JsonProperty("ContactCode")]
        public string ContactCode { get; set; }

        [JsonProperty("RequestingContactName")]
        public string RequestingContactName { get; set; }

        [JsonProperty("BillingTypeName")]
        public string BillingTypeName { get; set; }

        /// <summary>
        /// Status and StatusName are separate keys filled independently; nothing here ties one to
        /// the other.
        /// </summary>
        [JsonProperty("Status")]
        public string Status { get; set; }

        [JsonProperty("SupplierInvoiceNo")]
        public string SupplierInvoiceNo { get; set; }

        [JsonProperty("SupplierInvoiceDate")]
        public string SupplierInvoiceDate { get; set; }
    }

}
