/*
 * Describes the JSON shape of a sales return document and of one returned material row for
 * Newtonsoft.Json. SalesReturn opts in, so only its attributed properties are read or written,
 * while SalesReturnMaterialList uses the default mode and serializes every public property. Dates,
 * names and several codes are strings holding the reply's text. ID, AccountID and the company,
 * branch and BU contact codes are long, so a missing key leaves them 0 and a JSON null for them
 * fails.
 */
using Newtonsoft.Json;

namespace MelvoBex.Models
{
    /// <summary>
    /// A property added without a JsonProperty attribute is ignored both ways under opt-in
    /// serialization.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]

    public class SalesReturn
    {

        [JsonProperty("ID")]
        public long ID { get; set; }

        [JsonProperty("DocType")]
        public long DocType { get; set; }

        [JsonProperty("DocSeries")]
        public long DocSeries { get; set; }

        [JsonProperty("DocNo")]
        public long DocNo { get; set; }

        [JsonProperty("DocName")]
        public string DocName { get; set; }

        [JsonProperty("DocDate")]
        public string DocDate { get; set; }

        [JsonProperty("CompanyID")]
        public long CompanyID { get; set; }

        [JsonProperty("BranchID")]
        public long BranchID { get; set; }

        [JsonProperty("BranchName")]
        public string BranchName { get; set; }

        [JsonProperty("AccountID")]
        public long AccountID { get; set; }

        /// <summary>
        /// ContactID is a string while AccountID is a long, so a numeric contact value keeps its
        /// text form.
        /// </summary>
        [JsonProperty("ContactID")]
        public string ContactID { get; set; }

        [JsonProperty("CompanyName")]
        public string CompanyName { get; set; }

        [JsonProperty("CompanyContactBothAddress")]
        public string CompanyContactBothAddress { get; set; }

        [JsonProperty("CompanyContact")]
        public long CompanyContact { get; set; }

        /// <summary>
        /// CompanyCode is a long but BranchCode and BusinessUnitCode are strings, so the three
        /// codes cannot be compared without conversion.
        /// </summary>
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

        [JsonProperty("CompanyStateCode")]
        public string CompanyStateCode { get; set; }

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

        [JsonProperty("DefaultDocType")]
        public long DefaultDocType { get; set; }

        [JsonProperty("AllowedDocType")]
        public string AllowedDocType { get; set; }

        [JsonProperty("AllowedItemGroupType")]
        public long AllowedItemGroupType { get; set; }


        [JsonProperty("ViewID")]
        public string ViewID { get; set; }

        [JsonProperty("CreationDate")]
        public string CreationDate { get; set; }

        /// <summary>
        /// The key contains a space, so only the attribute links "Cancel Document" to
        /// CancelDocument.
        /// </summary>
        [JsonProperty("Cancel Document")]
        public string CancelDocument { get; set; }

        [JsonProperty("AllowedReturnReason")]
        public string AllowedReturnReason { get; set; }

        /// <summary>
        /// ReturnViewID is a long while ViewID above is a string, so a non-numeric value fails here
        /// but not there.
        /// </summary>
        [JsonProperty("ReturnViewID")]
        public long ReturnViewID { get; set; }

        [JsonProperty("StatusName")]
        public string StatusName { get; set; }

        [JsonProperty("InvoiceDate")]
        public string InvoiceDate { get; set; }

        [JsonProperty("SaleReturnActionID")]
        public string SaleReturnActionID { get; set; }

        [JsonProperty("ReqValidityDate")]
        public string ReqValidityDate { get; set; }

        [JsonProperty("RequirementDate")]
        public string RequirementDate { get; set; }

        [JsonProperty("BranchContactBothAddress")]
        public string BranchContactBothAddress { get; set; }

        /// <summary>
        /// BusinessUnitID is a string although ID, CompanyID and BranchID are long.
        /// </summary>
        [JsonProperty("BusinessUnitID")]
        public string BusinessUnitID { get; set; }

        [JsonProperty("ParentDocName")]
        public string ParentDocName { get; set; }
       

        [JsonProperty("ContactCode")]
        public string ContactCode { get; set; }

        [JsonProperty("ContactName")]
        public string ContactName { get; set; }

        [JsonProperty("ContactCard")]
        public string ContactCard { get; set; }
    }

    /// <summary>
    /// Holds a single material row, not a collection; its five values are strings, and a missing
    /// key leaves null.
    /// </summary>
    public class SalesReturnMaterialList
    {

        [JsonProperty("Material")]
        public string Material { get; set; }

        [JsonProperty("BaseCode")]
        public string BaseCode { get; set; }

        [JsonProperty("HsnCode")]
        public string HsnCode { get; set; }

        [JsonProperty("Pending")]
        public string Pending { get; set; }

        /// <summary>
        /// QTY and Pending are strings, so quantities keep the reply's text and need parsing before
        /// arithmetic.
        /// </summary>
        [JsonProperty("QTY")]
        public string QTY { get; set; }


    }

}
