/*
 * Holds one entity's state as deserialized with Newtonsoft.Json, and each JsonProperty pins the
 * JSON key to its property, so renaming a property leaves the wire format unchanged. Flags mark
 * the entity as read-only, printable, exportable, dirty or archived. Watermark fields carry text
 * and style. The lists carry header and line records for each document kind.
 * SetPropertyStockPointList carries a list of these maps alongside its ActionResult.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelvoBex.Models
{

public class EntityDataMap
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

    [JsonProperty("WaterMarkString")]
    public string WaterMarkString { get; set; }

    [JsonProperty("WaterMarkColor")]
    public string WaterMarkColor { get; set; }

    [JsonProperty("WaterMarkStyleText")]
    public string WaterMarkStyleText { get; set; }

    /// <summary>
    /// Read as a 64-bit integer, so a JSON null or non-numeric text here makes deserialization fail
    /// rather than default to zero.
    /// </summary>
    [JsonProperty("WaterMarkFontSize")]
    public long WaterMarkFontSize { get; set; }

    /// <summary>
    /// The purchase order, invoice and return requisition headers below reuse SaleOrderDocument, so
    /// one type describes each header kind. A key missing from the JSON leaves its list null, so
    /// check for null before iterating.
    /// </summary>
    [JsonProperty("SaleOrderDocument")]
    public List<SaleOrderDocument> SaleOrderDocument { get; set; }

    [JsonProperty("SaleOrderLine")]
    public List<PicklistMaterialList> SaleOrderLine { get; set; }
    [JsonProperty("PurchaseOrderLine")]
    public List<PicklistMaterialList> PurchaseOrderLine { get; set; }

     [JsonProperty("Properties")]
     public List<StockPointSetProperties> Properties { get; set; }

     [JsonProperty("AttributeStates")]
     public List<AttributeStates> AttributeStates { get; set; }

    [JsonProperty("PurchaseOrderDocument")]
    public List<SaleOrderDocument> PurchaseOrderDocument { get; set; }

        [JsonProperty("PurchaseInvoiceDocument")]
        public List<SaleOrderDocument> PurchaseInvoiceDocument { get; set; }
        [JsonProperty("PurchaseRetRequisitionDocument")]
        public List<SaleOrderDocument> PurchaseRetRequisitionDocument { get; set; }

        [JsonProperty("PurchaseInvoiceLine")]
        public List<PicklistMaterialList> PurchaseInvoiceLine { get; set; }
        [JsonProperty("PurchaseRetRequisitionLine")]
        public List<PicklistMaterialList> PurchaseRetRequisitionLine { get; set; }


    }

}
