using System.Collections.Generic;
using Newtonsoft.Json;
namespace MelvoBex.Models
{
    #region PicklistConfirmationPart
    /// <summary>
    /// Represents the setProperty class.
    /// </summary>
    public class SetPropertyPicklistConfirmation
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
            public List<EntityDataSetPicklistConfirmation> EntityDataSet { get; set; }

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

        /// <summary>
        /// This property has no JsonProperty attribute. Its class does not opt in, so the property
        /// is still serialized, with its C# member name used as the JSON key. Renaming the property
        /// therefore changes the key the server sees, unlike the attributed members around it.
        /// </summary>
        public List<PickListConfirmationEntityDataMap> EntityDataMap { get; set; }
        #endregion
    }

    /// <summary>
    /// Represents the EntityDataSet class.
    /// </summary>
    public class EntityDataSetPicklistConfirmation
        {
            #region PropertyDeclaration

            /// <summary>
            /// Gets or sets the property of type CustomEntity113.
            /// </summary>
            [JsonProperty("CustomEntity113")]
            public List<CustomEntity113> CustomEntity113 { get; set; }

            /// <summary>
            /// Gets or sets the property of type CustomEntity181.
            /// </summary>
            [JsonProperty("CustomEntity181")]
            public List<CustomEntity181> CustomEntity181 { get; set; }
        #endregion
    }

    /// <summary>
    /// Represents the CustomEntity113 class.
    /// </summary>
    public class CustomEntity113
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
            /// Gets or sets the property of type ItemCode.
            /// </summary>
            [JsonProperty("ItemCode")]
            public string ItemCode { get; set; }

            /// <summary>
            /// Gets or sets the property of type ItemName.
            /// </summary>
            [JsonProperty("ItemName")]
            public string ItemName { get; set; }

            /// <summary>
            /// Gets or sets the property of type ItemDescription.
            /// </summary>
            [JsonProperty("ItemDescription")]
            public string ItemDescription { get; set; }

            /// <summary>
            /// Gets or sets the property of type ParentCancelQty.
            /// </summary>
            [JsonProperty("ParentCancelQty")]
            public long ParentCancelQty { get; set; }

            /// <summary>
            /// Gets or sets the property of type SOQty.
            /// </summary>
            [JsonProperty("SOQty")]
            public long SOQty { get; set; }

            /// <summary>
            /// Gets or sets the property of type Qty.
            /// </summary>
            [JsonProperty("Qty")]
            public long Qty { get; set; }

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
            /// Gets or sets the property of type CustomerCode.
            /// </summary>
            [JsonProperty("CustomerCode")]
            public long CustomerCode { get; set; }

            /// <summary>
            /// Gets or sets the property of type CustomerName.
            /// </summary>
            [JsonProperty("CustomerName")]
            public string CustomerName { get; set; }

            /// <summary>
            /// Gets or sets the property of type BranchID.
            /// </summary>
            [JsonProperty("BranchID")]
            public long BranchID { get; set; }

            /// <summary>
            /// Gets or sets the property of type PicklistStatus.
            /// </summary>
            [JsonProperty("PicklistStatus")]
            public long PicklistStatus { get; set; }

            /// <summary>
            /// Gets or sets the property of type CompanyID.
            /// </summary>
            [JsonProperty("CompanyID")]
            public long CompanyID { get; set; }

            /// <summary>
            /// Gets or sets the property of type ContactID.
            /// </summary>
            [JsonProperty("ContactID")]
            public long ContactID { get; set; }

            /// <summary>
            /// Gets or sets the property of type ItemID.
            /// </summary>
            [JsonProperty("ItemID")]
            public long ItemID { get; set; }

            /// <summary>
            /// Gets or sets the property of type ConfirmedQty.
            /// </summary>
            [JsonProperty("ConfirmedQty")]
            public long ConfirmedQty { get; set; }

            /// <summary>
            /// Gets or sets the property of type TotalCancelQty.
            /// </summary>
            [JsonProperty("TotalCancelQty")]
            public long TotalCancelQty { get; set; }

            /// <summary>
            /// Gets or sets the property of type SaleOrderLineID.
            /// </summary>
            [JsonProperty("SaleOrderLineID")]
            public long SaleOrderLineID { get; set; }

            /// <summary>
            /// Gets or sets the property of type CancellationType.
            /// </summary>
            [JsonProperty("CancellationType")]
            public long CancellationType { get; set; }

            /// <summary>
            /// Gets or sets the property of type CancellationRemarks.
            /// </summary>
            [JsonProperty("CancellationRemarks")]
            public string CancellationRemarks { get; set; }

            /// <summary>
            /// Gets or sets the property of type PendingReqQty.
            /// </summary>
            [JsonProperty("PendingReqQty")]
            public long PendingReqQty { get; set; }

            /// <summary>
            /// Gets or sets the property of type SaleOrder.
            /// </summary>
            [JsonProperty("SaleOrder")]
            public string SaleOrder { get; set; }

            /// <summary>
            /// Gets or sets the property of type GenericItemId.
            /// </summary>
            [JsonProperty("GenericItemId")]
            public long GenericItemId { get; set; }

            /// <summary>
            /// Gets or sets the property of type IsGenericCode.
            /// </summary>
            [JsonProperty("IsGenericCode")]
            public bool IsGenericCode { get; set; }

            /// <summary>
            /// Gets or sets the property of type ViewID.
            /// </summary>
            [JsonProperty("ViewID")]
            public long ViewID { get; set; }

            /// <summary>
            /// Gets or sets the property of type EntityType.
            /// </summary>
            [JsonProperty("EntityType")]
            public long EntityType { get; set; }

            /// <summary>
            /// Gets or sets the property of type EntityState.
            /// </summary>
            [JsonProperty("EntityState")]
            public long EntityState { get; set; }

            /// <summary>
            /// Gets or sets the property of type CompanyID1.
            /// </summary>
            [JsonProperty("CompanyID1")]
            public long CompanyID1 { get; set; }

            /// <summary>
            /// Gets or sets the property of type IsPicklistCreated.
            /// </summary>
            [JsonProperty("IsPicklistCreated")]
            public bool IsPicklistCreated { get; set; }

            /// <summary>
            /// Gets or sets the property of type IsFocApplicable.
            /// </summary>
            [JsonProperty("IsFocApplicable")]
            public bool IsFocApplicable { get; set; }

            /// <summary>
            /// Gets or sets the property of type SOLineID.
            /// </summary>
            [JsonProperty("SOLineID")]
            public long SOLineID { get; set; }

            /// <summary>
            /// Gets or sets the property of type SHID.
            /// </summary>
            [JsonProperty("SHID")]
            public long SHID { get; set; }

            /// <summary>
            /// Gets or sets the property of type Rate.
            /// </summary>
            [JsonProperty("Rate")]
            public long Rate { get; set; }

            /// <summary>
            /// Gets or sets the property of type UomID.
            /// </summary>
            [JsonProperty("UomID")]
            public long UomID { get; set; }

            /// <summary>
            /// Gets or sets the property of type SchemeQty.
            /// </summary>
            [JsonProperty("SchemeQty")]
            public long SchemeQty { get; set; }

            /// <summary>
            /// Gets or sets the property of type STPContactCard.
            /// </summary>
            [JsonProperty("STPContactCard")]
            public string STPContactCard { get; set; }

            /// <summary>
            /// Gets or sets the property of type ParentID.
            /// </summary>
            [JsonProperty("ParentID")]
            public long ParentID { get; set; }

            /// <summary>
            /// Gets or sets the property of type GUID.
            /// </summary>
            [JsonProperty("GUID")]
            public string GUID { get; set; }

            /// <summary>
            /// Gets or sets the property of type Status.
            /// </summary>
            [JsonProperty("Status")]
            public long Status { get; set; }

            /// <summary>
            /// Gets or sets the property of type FinalStatus.
            /// </summary>
            [JsonProperty("FinalStatus")]
            public long FinalStatus { get; set; }

            /// <summary>
            /// The Confirmation ManagerKey
            /// </summary>
            public string ConfirmationManagerKey { get; set; }

            /// <summary>
            /// The Confirmation EntityKey
            /// </summary>
            public string ConfirmationEntityKey { get; set; }
        #endregion
    }
    #endregion

}
