using System.Collections.Generic;
using Newtonsoft.Json;
namespace MelvoBex.Models
{
    #region PurchaseReturnApprovalPart
    /// <summary>
    /// Represents the setProperty class.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
        public class PurchaseReturnApproval
        {
        }

    /// <summary>
    /// Represents the setProperty class.
    /// </summary>
    public class SetPropertyPurchaseReturnApproval
    {
        #region PropertyDeclaration

        /// <summary>
        /// Gets or sets the property of type ActionResult.
        /// </summary>
        [JsonProperty("ActionResult")]
        public PicklistActionResult ActionResult { get; set; }

        /// <summary>
        /// Gets or sets the property of type ManagerKey.
        /// </summary>
        [JsonProperty("ManagerKey")]
        public string ManagerKey { get; set; }

        /// <summary>
        /// Gets or sets the property of type EntityDataSet.
        /// </summary>
        [JsonProperty("EntityDataSet")]
        public List<EntityDataSetPurchaseReturnApproval> EntityDataSet { get; set; }

        /// <summary>
        /// Gets or sets the property of type EntityVersion.
        /// </summary>
        [JsonProperty("EntityVersion")]
        public string EntityVersion { get; set; }

        /// <summary>
        /// Gets or sets the property of type IsRequestSuccessful.
        /// </summary>
        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }
        #endregion
    }

    /// <summary>
    /// Represents the EntityDataSet class.
    /// </summary>
    public class EntityDataSetPurchaseReturnApproval
    {
        #region PropertyDeclaration

        /// <summary>
        /// Gets or sets the property of type CustomEntity29.
        /// </summary>
        [JsonProperty("CustomEntity29")]
        public List<CustomEntity29> CustomEntity29 { get; set; }
        #endregion
    }

    /// <summary>
    /// Represents the CustomEntity29 class.
    /// </summary>
    public class CustomEntity29
    {
        #region PropertyDeclaration

        /// <summary>
        /// Gets or sets the property of type ID.
        /// </summary>
        [JsonProperty("ID")]
        public long ID { get; set; }

        /// <summary>
        /// Gets or sets the property of type DocID.
        /// </summary>
        [JsonProperty("DocID")]
        public long DocID { get; set; }

        /// <summary>
        /// Gets or sets the property of type EntityType.
        /// </summary>
        [JsonProperty("EntityType")]
        public long EntityType { get; set; }

        /// <summary>
        /// Gets or sets the property of type ViewID.
        /// </summary>
        [JsonProperty("ViewID")]
        public long ViewID { get; set; }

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
        /// Gets or sets the property of type Material.
        /// </summary>
        [JsonProperty("Material")]
        public string Material { get; set; }

        /// <summary>
        /// Gets or sets the property of type MaterialDescription.
        /// </summary>
        [JsonProperty("MaterialDescription")]
        public string MaterialDescription { get; set; }

        /// <summary>
        /// Gets or sets the property of type UOM.
        /// </summary>
        [JsonProperty("UOM")]
        public string UOM { get; set; }

        /// <summary>
        /// Gets or sets the property of type ReturnedQty.
        /// </summary>
        [JsonProperty("ReturnedQty")]
        public long ReturnedQty { get; set; }

        /// <summary>
        /// Gets or sets the property of type ReturnRate.
        /// </summary>
        [JsonProperty("ReturnRate")]
        public double ReturnRate { get; set; }

        /// <summary>
        /// Gets or sets the property of type ApprovedQty.
        /// </summary>
        [JsonProperty("ApprovedQty")]
        public long ApprovedQty { get; set; }

        /// <summary>
        /// Gets or sets the property of type RejectedQty.
        /// </summary>
        [JsonProperty("RejectedQty")]
        public long RejectedQty { get; set; }

        /// <summary>
        /// Gets or sets the property of type Approve.
        /// </summary>
        [JsonProperty("Approve")]
        public bool Approve { get; set; }

        /// <summary>
        /// Gets or sets the property of type Reject.
        /// </summary>
        [JsonProperty("Reject")]
        public bool Reject { get; set; }

        /// <summary>
        /// Gets or sets the property of type BranchID.
        /// </summary>
        [JsonProperty("BranchID")]
        public long BranchID { get; set; }

        /// <summary>
        /// Gets or sets the property of type CompanyID.
        /// </summary>
        [JsonProperty("CompanyID")]
        public long CompanyID { get; set; }

        /// <summary>
        /// Gets or sets the property of type RequisitionLineID.
        /// </summary>
        [JsonProperty("RequisitionLineID")]
        public long RequisitionLineID { get; set; }

        /// <summary>
        /// Gets or sets the property of type Remarks.
        /// </summary>
        [JsonProperty("Remarks")]
        public string Remarks { get; set; }

        /// <summary>
        /// Gets or sets the property of type SupplierInvoiceNo.
        /// </summary>
        [JsonProperty("SupplierInvoiceNo")]
        public string SupplierInvoiceNo { get; set; }

        /// <summary>
        /// Gets or sets the property of type ParentLineID.
        /// </summary>
        [JsonProperty("ParentLineID")]
        public long ParentLineID { get; set; }

        /// <summary>
        /// Gets or sets the property of type GUID.
        /// </summary>
        [JsonProperty("GUID")]
        public string GUID { get; set; }



        #endregion
    }
    #endregion
}
