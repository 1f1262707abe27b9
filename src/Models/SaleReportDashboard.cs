using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace MelvoBex.Models
{
    #region SaleReportDashboard
    /// <summary>
    /// Represents the reportClass class.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
        public class reportClass
        {
        }

    /// <summary>
    /// Represents the CustomEntity180 class.
    /// </summary>
    public class CustomEntity180
        {
            #region PropertyDeclaration

            /// <summary>
            /// Gets or sets the property of type GenerateReport.
            /// </summary>
            [JsonProperty("GenerateReport")]
            public string GenerateReport { get; set; }

            /// <summary>
            /// Gets or sets the property of type AllowedDateRanges.
            /// </summary>
            [JsonProperty("AllowedDateRanges")]
            public string AllowedDateRanges { get; set; }

            /// <summary>
            /// Gets or sets the property of type FromDate.
            /// </summary>
            [JsonProperty("FromDate")]
            public string FromDate { get; set; }

            /// <summary>
            /// Gets or sets the property of type FinancialYear.
            /// </summary>
            [JsonProperty("FinancialYear")]
            public string FinancialYear { get; set; }

            /// <summary>
            /// Gets or sets the property of type ToDate.
            /// </summary>
            [JsonProperty("ToDate")]
            public string ToDate { get; set; }

            /// <summary>
            /// Gets or sets the property of type DateRangeDescription.
            /// </summary>
            [JsonProperty("DateRangeDescription")]
            public string DateRangeDescription { get; set; }

            /// <summary>
            /// Gets or sets the property of type ID.
            /// </summary>
            [JsonProperty("ID")]
            public string ID { get; set; }

            /// <summary>
            /// Gets or sets the property of type CompanyID.
            /// </summary>
            [JsonProperty("CompanyID")]
            public long CompanyID { get; set; }

            /// <summary>
            /// Gets or sets the property of type DocTypeID.
            /// </summary>
            [JsonProperty("DocTypeID")]
            public string DocTypeID { get; set; }

            /// <summary>
            /// Gets or sets the property of type DateRange.
            /// </summary>
            [JsonProperty("DateRange")]
            public long DateRange { get; set; }

            /// <summary>
            /// Gets or sets the property of type CompanyCode.
            /// </summary>
            [JsonProperty("CompanyCode")]
            public string CompanyCode { get; set; }

            /// <summary>
            /// Gets or sets the property of type CompanyName.
            /// </summary>
            [JsonProperty("CompanyName")]
            public string CompanyName { get; set; }

            /// <summary>
            /// Gets or sets the property of type CompanyContactID.
            /// </summary>
            [JsonProperty("CompanyContactID")]
            public string CompanyContactID { get; set; }
        #endregion
    }

    /// <summary>
    /// Represents the CustomEntity181 class.
    /// </summary>
    public class CustomEntity181
        {
            #region PropertyDeclaration

            /// <summary>
            /// Gets or sets the property of type DocAmount.
            /// </summary>
            [JsonProperty("DocAmount")]
            public string DocAmount { get; set; }

            /// <summary>
            /// Gets or sets the property of type Noofdays.
            /// </summary>
            [JsonProperty("Noofdays")]
            public string Noofdays { get; set; }

            /// <summary>
            /// Gets or sets the property of type BillingTypeID.
            /// </summary>
            [JsonProperty("BillingTypeID")]
            public string BillingTypeID { get; set; }

            /// <summary>
            /// Gets or sets the property of type SalesPersonID.
            /// </summary>
            [JsonProperty("SalesPersonID")]
            public string SalesPersonID { get; set; }

            /// <summary>
            /// Gets or sets the property of type DocType.
            /// </summary>
            [JsonProperty("DocType")]
            public string DocType { get; set; }

            /// <summary>
            /// Gets or sets the property of type UnAdjustedAmount.
            /// </summary>
            [JsonProperty("UnAdjustedAmount")]
            public string UnAdjustedAmount { get; set; }

            /// <summary>
            /// Gets or sets the property of type DocumentType.
            /// </summary>
            [JsonProperty("DocumentType")]
            public string DocumentType { get; set; }

            /// <summary>
            /// Gets or sets the property of type PaymentTermid.
            /// </summary>
            [JsonProperty("PaymentTermid")]
            public string PaymentTermid { get; set; }

            /// <summary>
            /// Gets or sets the property of type PaymentTermCode.
            /// </summary>
            [JsonProperty("PaymentTermCode")]
            public string PaymentTermCode { get; set; }

            /// <summary>
            /// Gets or sets the property of type PaymentTermName.
            /// </summary>
            [JsonProperty("PaymentTermName")]
            public string PaymentTermName { get; set; }

            /// <summary>
            /// Gets or sets the property of type salespersoncode.
            /// </summary>
            [JsonProperty("salespersoncode")]
            public string salespersoncode { get; set; }

            /// <summary>
            /// Gets or sets the property of type salespersonname.
            /// </summary>
            [JsonProperty("salespersonname")]
            public string salespersonname { get; set; }

            /// <summary>
            /// Gets or sets the property of type BillingType.
            /// </summary>
            [JsonProperty("BillingType")]
            public string BillingType { get; set; }

            /// <summary>
            /// Gets or sets the property of type PostingLineID.
            /// </summary>
            [JsonProperty("PostingLineID")]
            public string PostingLineID { get; set; }

            /// <summary>
            /// Gets or sets the property of type OpenAmount.
            /// </summary>
            [JsonProperty("OpenAmount")]
            public string OpenAmount { get; set; }

            /// <summary>
            /// Gets or sets the property of type AccountName.
            /// </summary>
            [JsonProperty("AccountName")]
            public string AccountName { get; set; }

            /// <summary>
            /// Gets or sets the property of type AccountCode.
            /// </summary>
            [JsonProperty("AccountCode")]
            public string AccountCode { get; set; }

            /// <summary>
            /// Gets or sets the property of type ContactID.
            /// </summary>
            [JsonProperty("ContactID")]
            public string ContactID { get; set; }

            /// <summary>
            /// Gets or sets the property of type ContactName.
            /// </summary>
            [JsonProperty("ContactName")]
            public string ContactName { get; set; }

            /// <summary>
            /// Gets or sets the property of type ContactCode.
            /// </summary>
            [JsonProperty("ContactCode")]
            public string ContactCode { get; set; }

            /// <summary>
            /// Gets or sets the property of type EntityType.
            /// </summary>
            [JsonProperty("EntityType")]
            public string EntityType { get; set; }

            /// <summary>
            /// Gets or sets the property of type DocName.
            /// </summary>
            [JsonProperty("DocName")]
            public string DocName { get; set; }

            /// <summary>
            /// Gets or sets the property of type DocDate.
            /// </summary>
            [JsonProperty("DocDate")]
            public string DocDate { get; set; }

            /// <summary>
            /// Gets or sets the property of type DocAmount1.
            /// </summary>
            [JsonProperty("DocAmount1")]
            public string DocAmount1 { get; set; }

            /// <summary>
            /// Gets or sets the property of type ViewID.
            /// </summary>
            [JsonProperty("ViewID")]
            public string ViewID { get; set; }

            /// <summary>
            /// Gets or sets the property of type ID.
            /// </summary>
            [JsonProperty("ID")]
            public string ID { get; set; }

            /// <summary>
            /// Gets or sets the property of type CompanyID.
            /// </summary>
            [JsonProperty("CompanyID")]
            public string CompanyID { get; set; }

            /// <summary>
            /// Gets or sets the property of type TransactionID.
            /// </summary>
            [JsonProperty("TransactionID")]
            public string TransactionID { get; set; }

            /// <summary>
            /// Gets or sets the property of type TransactionDocName.
            /// </summary>
            [JsonProperty("TransactionDocName")]
            public string TransactionDocName { get; set; }

            /// <summary>
            /// Gets or sets the property of type TransactionViewID.
            /// </summary>
            [JsonProperty("TransactionViewID")]
            public string TransactionViewID { get; set; }

            /// <summary>
            /// Gets or sets the property of type TransactionEntityType.
            /// </summary>
            [JsonProperty("TransactionEntityType")]
            public string TransactionEntityType { get; set; }

            /// <summary>
            /// Gets or sets the property of type DocDueDate.
            /// </summary>
            [JsonProperty("DocDueDate")]
            public string DocDueDate { get; set; }

            /// <summary>
            /// Gets or sets the property of type DIF.
            /// </summary>
            [JsonProperty("DIF")]
            public string DIF { get; set; }

            /// <summary>
            /// Gets or sets the property of type IsDueDateApplicable.
            /// </summary>
            [JsonProperty("IsDueDateApplicable")]
            public string IsDueDateApplicable { get; set; }

            /// <summary>
            /// Gets or sets the property of type ReturnAmount.
            /// </summary>
            [JsonProperty("ReturnAmount")]
            public string ReturnAmount { get; set; }

            /// <summary>
            /// Gets or sets the property of type CollectedAmount.
            /// </summary>
            [JsonProperty("CollectedAmount")]
            public string CollectedAmount { get; set; }

            /// <summary>
            /// Gets or sets the property of type BalanceAmount.
            /// </summary>
            [JsonProperty("BalanceAmount")]
            public string BalanceAmount { get; set; }

            /// <summary>
            /// Gets or sets the property of type SlabDate1.
            /// </summary>  
            [JsonProperty("SlabDate1")]
            public string SlabDate1 { get; set; }

            /// <summary>
            /// Gets or sets the property of type SlabDate2.
            /// </summary>
            [JsonProperty("SlabDate2")]
            public string SlabDate2 { get; set; }

            /// <summary>
            /// Gets or sets the property of type SlabDate3.
            /// </summary>
            [JsonProperty("SlabDate3")]
            public string SlabDate3 { get; set; }

            /// <summary>
            /// Gets or sets the property of type SlabDate4.
            /// </summary>
            [JsonProperty("SlabDate4")]
            public string SlabDate4 { get; set; }

            /// <summary>
            /// Gets or sets the property of type CreditDays.
            /// </summary>
            [JsonProperty("CreditDays")]
            public string CreditDays { get; set; }

            /// <summary>
            /// Gets or sets the property of type DebitAmount.
            /// </summary>
            [JsonProperty("DebitAmount")]
            public string DebitAmount { get; set; }

            /// <summary>
            /// Gets or sets the property of type overduedays.
            /// </summary>
            [JsonProperty("overduedays")]
            public string overduedays { get; set; }

            /// <summary>
            /// Gets or sets the property of type OriginalInvoiceNo.
            /// </summary>
            [JsonProperty("OriginalInvoiceNo")]
            public string OriginalInvoiceNo { get; set; }

            /// <summary>
            /// Gets or sets the property of type CreditExtendedDays.
            /// </summary>
            [JsonProperty("CreditExtendedDays")]
            public string CreditExtendedDays { get; set; }


            #endregion
        }
    #endregion

    #region SaleReportChart
    /// <summary>
    /// Represents the SaleReportChart class.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
        public class SaleReportChart
        {
            #region PropertyDeclaration

            /// <summary>
            /// Gets or sets the property of type Data.
            /// </summary>
            [JsonProperty("Data")]
            public DataSaleChart Data { get; set; }

            /// <summary>
            /// SaleReportChart opts in, so this flag and Data are the only members that take part
            /// in serialization. If the server omits the field, the flag deserializes as false,
            /// which is indistinguishable from an explicit failure. The flag is independent of
            /// Data: a true value does not by itself guarantee that Data or its Table list is
            /// non-null.
            /// </summary>
            [JsonProperty("IsRequestSuccessful")]
            public bool IsRequestSuccessful { get; set; }


            #endregion
        }

    /// <summary>
    /// Represents the Data class.
    /// </summary>
    public class DataSaleChart
    {
        #region PropertyDeclaration

        /// <summary>
        /// Gets or sets the property of type Table.
        /// </summary>
        [JsonProperty("Table")]
        public List<TableSaleChart> Table { get; set; }

        #endregion
    }

    /// <summary>
    /// Represents the Table class.
    /// </summary>
    public class TableSaleChart
    {
        #region PropertyDeclaration

        /// <summary>
        /// Gets or sets the property of type LastHrs.
        /// </summary>
        [JsonProperty("LastHrs")]
        public DateTime LastHrs { get; set; }

        /// <summary>
        /// Gets or sets the property of type SalesCount.
        /// </summary>
        [JsonProperty("SalesCount")]
        public long SalesCount { get; set; }

        /// <summary>
        /// Gets or sets the property of type SalesAmount.
        /// </summary>
        [JsonProperty("SalesAmount")]
        public string SalesAmount { get; set; }

        /// <summary>
        /// Gets or sets the property of type InvoiceCount.
        /// </summary>
        [JsonProperty("InvoiceCount")]
        public long InvoiceCount { get; set; }

        /// <summary>
        /// Gets or sets the property of type InvoiceAmount.
        /// </summary>
        [JsonProperty("InvoiceAmount")]
        public string InvoiceAmount { get; set; }

        /// <summary>
        /// Gets or sets the property of type FromHr.
        /// </summary>
        [JsonProperty("FromHr")]
        public string FromHr { get; set; }

        /// <summary>
        /// Gets or sets the property of type ToHr.
        /// </summary>
        [JsonProperty("ToHr")]
        public DateTime ToHr { get; set; }

        /// <summary>
        /// Gets or sets the property of type DocDate.
        /// </summary>
        [JsonProperty("DocDate")]
        public string DocDate { get; set; }
        #endregion
    }
    #endregion
}
