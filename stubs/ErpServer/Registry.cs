// The ERP server's per-type rules: each document type's references, lines, checks on Save and
// workflow actions, and which list view and look-up field serves which rows.
using System.Text.Json.Nodes;

namespace ErpServer;

/// <summary>A property that names a master row: the columns it may match and the columns it copies.</summary>
public record Ref(string Table, string[] Match, (string to, string from)[] Copy, string Message = null);

public class DocType
{
    public string Name, LineKey, LineType, ItemProperty, QtyProperty = "Qty", DataSetKey, DataSetRelation;
    public long Code, EditView;
    public bool DataSetIsText, IntegerTotal;
    public Dictionary<string, Ref> References = new(), LineReferences = new();
    public Action<Documents, Doc> OnCreate;
    public Action<Documents, Doc, string> OnHeaderSet;
    public Action<Documents, Doc, JsonObject, string> OnLineSet, OnDataSetRowSet;
    public Func<Documents, WorkingSet, string> Save;
    public Dictionary<string, Func<Documents, WorkingSet, string>> Actions = new();
}

public partial class Documents
{
    static (string, string)[] Pairs(params string[] names) => names.Select(n => n.Split('=')).Select(p => (p[0], p.Length > 1 ? p[1] : p[0])).ToArray();

    static readonly Ref Material = new("Material", new[] { "Code", "ID" },
        Pairs("ItemID=ID", "ItemCode=Code", "ItemName=Name", "ItemDescription=Description", "BaseItemCode", "UomName", "HSNSACCode", "Rate", "IsGenericCode", "GenericItemCode=Code"), "Invalid material");
    static readonly Ref PurchasedMaterial = Material with { Copy = Pairs("ItemID=ID", "ItemCode=Code", "ItemName=Name", "ItemDescription=Description", "BaseItemCode", "UomName", "HSNSACCode", "Rate=PurchaseRate") };
    static readonly Ref StockPoint = new("StockPoint", new[] { "ID" }, Pairs("BranchID=ID", "BranchName=Name", "BranchCode=Code"), "Invalid stock point");
    static readonly Ref BillingType = new("BillingType", new[] { "ID" }, Pairs("BillingType=ID", "BillingTypeName=Name"), "Invalid billing type");
    static readonly Ref Operator = new("Employee", new[] { "ID" }, Pairs("RequestingContactID=ID", "RequestingContactName=Name"), "Invalid operator");

    static bool IsTrue(JsonNode node) => string.Equals(node?.ToString(), "true", StringComparison.OrdinalIgnoreCase);

    static void Require(JsonObject header, string property, string message)
    {
        if (header[property] == null || header[property].ToString() == "") throw new Refusal(message);
    }

    /// <summary>Moves a stored document from Open to a new status in each status field, and stores it.</summary>
    static string Decide(Documents docs, WorkingSet ws, string prefix, string status, string flag, params string[] statusFields)
    {
        var header = ws.Doc.Header;
        if (ws.Doc.ID == 0) throw new Refusal("Save the document first.");
        if ((string)header[statusFields[0]] != "Open") throw new Refusal(header["DocName"] + " is " + header[statusFields[0]] + ".");
        foreach (var field in statusFields) header[field] = status;
        if (flag != null) header[flag] = "true";
        docs.Persist(ws.Doc, prefix);
        return header["DocName"] + " " + status.ToLowerInvariant() + ".";
    }

    static void RequireQuantity(Doc doc, string qty = "Qty")
    {
        if (!doc.LineRows.Any(l => Number(l[qty]) > 0)) throw new Refusal("Please add a material with quantity");
    }

    /// <summary>Keeps only the lines with a quantity; a document with none is refused.</summary>
    static void KeepQuantities(Doc doc)
    {
        RequireQuantity(doc);
        foreach (var line in doc.LineRows.Where(l => Number(l["Qty"]) == 0).ToList()) doc.Lines.Remove(line);
    }

    /// <summary>Each line's scheme discount: the discount times the quantity of its selected, applied schemes.</summary>
    static string ApplySchemes(Documents docs, WorkingSet ws)
    {
        foreach (var line in ws.Doc.LineRows)
            line["SchemeDiscount"] = Money(ws.Doc.DataSet.Where(s => s["ItemID"].ToString() == line["ItemID"]?.ToString() && IsTrue(s["Select"]) && IsTrue(s["IsApplied"]))
                .Sum(s => Number(s["Discount"]) * Number(line["Qty"])));
        docs.Recompute(ws.Doc);
        return "DataSet applied.";
    }

    /// <summary>A stored document named by its ID or its DocName.</summary>
    public Doc Source(string type, JsonNode value) =>
        StoredOf(type).FirstOrDefault(d => d.ID.ToString() == value?.ToString() || string.Equals((string)d.Header["DocName"], value?.ToString(), StringComparison.OrdinalIgnoreCase));

    /// <summary>Receiving against a purchase order: its supplier and stock point, and each line still pending.</summary>
    static void ReceiveFrom(Documents docs, Doc doc, string name)
    {
        if (name != "FenbelixCreateFrom") return;
        var order = docs.Source("PurchaseOrderDocument", doc.Header[name]);
        if (order == null || (string)order.Header["Status"] != "Approved") throw new Refusal("Select an approved purchase order");
        doc.Header["FenbelixCreateFrom"] = order.Header["DocName"]?.DeepClone();
        foreach (var copied in new[] { "ContactName", "BranchID", "BranchName", "BranchCode" }) doc.Header[copied] = order.Header[copied]?.DeepClone();
        doc.Lines = new JsonArray(order.LineRows.Where(l => Number(l["Qty"]) > Number(l["ReceivedQty"])).Select(l => (JsonNode)new JsonObject
        {
            ["GUID"] = Guid.NewGuid().ToString(), ["ID"] = 0, ["POLineID"] = l["ID"]?.DeepClone(), ["ItemID"] = l["ItemID"]?.DeepClone(), ["ItemCode"] = l["ItemCode"]?.DeepClone(),
            ["ItemName"] = l["ItemName"]?.DeepClone(), ["HSNSACCode"] = l["HSNSACCode"]?.DeepClone(), ["UomName"] = l["UomName"]?.DeepClone(), ["Rate"] = l["Rate"]?.DeepClone(),
            ["OrderedQty"] = l["Qty"]?.DeepClone(), ["PendingQty"] = (Number(l["Qty"]) - Number(l["ReceivedQty"])).ToString(), ["VirtualQty"] = (Number(l["Qty"]) - Number(l["ReceivedQty"])).ToString(),
            ["QtyDamaged"] = "0", ["5"] = "0.00", ["7"] = "0.00",
        }).ToArray());
    }

    /// <summary>A return from a goods receipt: its supplier, stock point and invoice, and each line still returnable.</summary>
    static void ReturnFrom(Documents docs, Doc doc, string name)
    {
        if (name != "CreateFrom") return;
        var receipt = docs.Source("PurchaseInvoiceDocument", doc.Header[name]) ?? throw new Refusal("Invalid purchase invoice");
        doc.Header["CreateFrom"] = receipt.Header["DocName"]?.DeepClone();
        foreach (var copied in new[] { "ContactName", "BranchID", "BranchName", "SupplierInvoiceNo", "BillingTypeName" }) doc.Header[copied] = receipt.Header[copied]?.DeepClone();
        doc.Lines = new JsonArray(receipt.LineRows.Where(l => Number(l["VirtualQty"]) > Number(l["ReturnedQty"])).Select(l => (JsonNode)new JsonObject
        {
            ["GUID"] = Guid.NewGuid().ToString(), ["ID"] = 0, ["GRNLineID"] = l["ID"]?.DeepClone(), ["ItemID"] = l["ItemID"]?.DeepClone(), ["ItemCode"] = l["ItemCode"]?.DeepClone(),
            ["ItemName"] = l["ItemName"]?.DeepClone(), ["ItemDescription"] = l["ItemName"]?.DeepClone(), ["UomName"] = l["UomName"]?.DeepClone(), ["Rate"] = l["Rate"]?.DeepClone(),
            ["ReceivedQty"] = l["VirtualQty"]?.DeepClone(), ["RemainingQty"] = (Number(l["VirtualQty"]) - Number(l["ReturnedQty"])).ToString(), ["Qty"] = "0", ["CancellationRemarks"] = "",
        }).ToArray());
    }

    /// <summary>The distributor's stored purchase-return lines that no approval has decided yet.</summary>
    static string PendingReturns(Documents docs, WorkingSet ws)
    {
        var header = ws.Doc.Header;
        Require(header, "Distributor", "Select Distributor");
        ws.Doc.DataSet = new JsonArray(docs.StoredOf("PurchaseRetRequisitionDocument")
            .Where(d => Number(d.Header["CompanyID"]) == Number(header["Distributor"]))
            .SelectMany(d => d.LineRows.Where(l => !IsTrue(l["Decided"])).Select(l => (JsonNode)new JsonObject
            {
                ["ID"] = l["ID"]?.DeepClone(), ["DocID"] = d.ID, ["EntityType"] = 1007, ["ViewID"] = 1000081, ["DocName"] = d.Header["DocName"]?.DeepClone(),
                ["DocDate"] = d.Header["DocDate"]?.DeepClone(), ["Material"] = l["ItemCode"]?.DeepClone(), ["MaterialDescription"] = l["ItemName"]?.DeepClone(),
                ["UOM"] = l["UomName"]?.DeepClone(), ["ReturnedQty"] = (long)Number(l["Qty"]), ["ReturnRate"] = Number(l["Rate"]), ["ApprovedQty"] = 0, ["RejectedQty"] = 0,
                ["Approve"] = false, ["Reject"] = false, ["BranchID"] = d.Header["BranchID"]?.DeepClone(), ["CompanyID"] = d.Header["CompanyID"]?.DeepClone(),
                ["RequisitionLineID"] = l["ID"]?.DeepClone(), ["Remarks"] = "", ["SupplierInvoiceNo"] = d.Header["SupplierInvoiceNo"]?.DeepClone(), ["ParentLineID"] = 0,
                ["GUID"] = Guid.NewGuid().ToString(),
            })).ToArray());
        return "";
    }

    /// <summary>Writes each approved row back to its return line; a return whose lines are all decided gets its outcome.</summary>
    static string ApplyApprovals(Documents docs, WorkingSet ws)
    {
        var decided = ws.Doc.DataSet.Select(r => r.AsObject()).Where(r => IsTrue(r["Approve"]) || Number(r["ApprovedQty"]) > 0).ToList();
        if (decided.Count == 0) throw new Refusal("Nothing to save");
        foreach (var row in decided)
        {
            var stored = docs.StoredOf("PurchaseRetRequisitionDocument").First(d => d.ID == (long)Number(row["DocID"]));
            var line = stored.LineRows.First(l => l["ID"]?.ToString() == row["RequisitionLineID"]?.ToString());
            line["PRetApprovedQty"] = Number(row["ApprovedQty"]).ToString();
            line["QtyRejected"] = Number(row["RejectedQty"]).ToString();
            line["Remarks"] = row["Remarks"]?.DeepClone();
            line["Decided"] = true;
            if (stored.LineRows.All(l => IsTrue(l["Decided"])))
            {
                var approved = stored.LineRows.Sum(l => Number(l["PRetApprovedQty"]));
                stored.Header["Status"] = approved == 0 ? "Rejected" : approved == stored.LineRows.Sum(l => Number(l["Qty"])) ? "Approved" : "Partially Approved";
                stored.Header["StatusName"] = stored.Header["Status"]?.DeepClone();
            }
        }
        ws.Doc.DataSet = new JsonArray(ws.Doc.DataSet.Where(r => !decided.Contains(r.AsObject())).Select(r => r.DeepClone()).ToArray());
        return "Purchase return approval saved.";
    }

    /// <summary>A pick list from an approved sales order: its customer and stock point, and each line still to pick.</summary>
    static void PickFrom(Documents docs, Doc doc, string name)
    {
        if (name != "CreateFrom") return;
        var order = docs.Source("SaleOrderDocument", doc.Header[name]);
        if (order == null || (string)order.Header["StatusName"] != "Approved") throw new Refusal("Select an approved sales order");
        doc.Header["CreateFrom"] = order.Header["DocName"]?.DeepClone();
        foreach (var copied in new[] { "ContactID", "ContactCode", "ContactName", "BranchID", "BranchName", "BranchCode", "SalesPersonName" }) doc.Header[copied] = order.Header[copied]?.DeepClone();
        doc.Lines = new JsonArray(order.LineRows.Where(l => Number(l["Qty"]) > Number(l["PickedQty"])).Select(l => (JsonNode)new JsonObject
        {
            ["GUID"] = Guid.NewGuid().ToString(), ["ID"] = 0, ["SOLineID"] = l["ID"]?.DeepClone(), ["ItemID"] = l["ItemID"]?.DeepClone(), ["ItemCode"] = l["ItemCode"]?.DeepClone(),
            ["ItemName"] = l["ItemName"]?.DeepClone(), ["ItemDescription"] = l["ItemDescription"]?.DeepClone(), ["BaseItemCode"] = l["BaseItemCode"]?.DeepClone(),
            ["UomName"] = l["UomName"]?.DeepClone(), ["Rate"] = l["Rate"]?.DeepClone(), ["SaleRate"] = l["Rate"]?.DeepClone(), ["LocationCode"] = l["LocationCode"]?.DeepClone(),
            ["HSNSACCode"] = l["HSNSACCode"]?.DeepClone(), ["SOQty"] = l["Qty"]?.DeepClone(),
            ["PendingQty"] = (Number(l["Qty"]) - Number(l["PickedQty"])).ToString(), ["Qty"] = (Number(l["Qty"]) - Number(l["PickedQty"])).ToString(),
        }).ToArray());
    }

    /// <summary>Pick-list lines confirmed and not yet taken by the given quantity (dispatched or invoiced).</summary>
    static IEnumerable<JsonObject> Open(Doc pickList, string taken) => pickList.LineRows.Where(l => IsTrue(l["Confirmed"]) && Number(l["ConfirmedQty"]) > Number(l[taken]));

    /// <summary>A document made from a confirmed pick list: its customer and stock point, and each confirmed line not yet taken.</summary>
    static void FromPickList(Documents docs, Doc doc, string taken)
    {
        var pickList = docs.Source("SaleAllocationReqDocument", doc.Header["PicklistCreateFrom"]);
        if (pickList == null || !Open(pickList, taken).Any()) throw new Refusal("Select a confirmed pick list");
        doc.Header["PicklistCreateFrom"] = pickList.Header["DocName"]?.DeepClone();
        foreach (var copied in new[] { "ContactID", "ContactCode", "ContactName", "BranchID", "BranchName", "BranchCode", "SalesPersonName" }) doc.Header[copied] = pickList.Header[copied]?.DeepClone();
        doc.Header["DeliveryAddress"] = docs.Master("Customer").FirstOrDefault(c => c["ID"]?.ToString() == pickList.Header["ContactID"]?.ToString())?["City"]?.DeepClone();
        doc.Lines = new JsonArray(Open(pickList, taken).Select(l => (JsonNode)new JsonObject
        {
            ["GUID"] = Guid.NewGuid().ToString(), ["ID"] = 0, ["PLLineID"] = l["ID"]?.DeepClone(), ["ItemID"] = l["ItemID"]?.DeepClone(), ["ItemCode"] = l["ItemCode"]?.DeepClone(),
            ["ItemName"] = l["ItemName"]?.DeepClone(), ["BaseItemCode"] = l["BaseItemCode"]?.DeepClone(), ["UomName"] = l["UomName"]?.DeepClone(), ["HSNSACCode"] = l["HSNSACCode"]?.DeepClone(),
            ["LocationCode"] = l["LocationCode"]?.DeepClone(), ["Rate"] = l["Rate"]?.DeepClone(), ["Qty"] = (Number(l["ConfirmedQty"]) - Number(l[taken])).ToString(),
        }).ToArray());
    }

    /// <summary>Adds a saved document's line quantities to the pick-list lines they came from.</summary>
    static void Take(Documents docs, Doc doc, string taken)
    {
        var pickList = docs.Source("SaleAllocationReqDocument", doc.Header["PicklistCreateFrom"]);
        foreach (var line in doc.LineRows)
        {
            var picked = pickList.LineRows.First(l => l["ID"]?.ToString() == line["PLLineID"]?.ToString());
            picked[taken] = (Number(picked[taken]) + Number(line["Qty"])).ToString();
        }
        docs.Persist(pickList, "PL");
    }

    /// <summary>The unconfirmed lines of the stored pick lists that match the form's stock point, picker, pick list and customer.</summary>
    static string UnconfirmedLines(Documents docs, WorkingSet ws)
    {
        var form = ws.Doc.Header;
        Require(form, "BranchID", "Select Stock Point");
        bool Matches(JsonNode filter, JsonNode value) => filter == null || filter.ToString() == value?.ToString();
        var rows = new JsonArray();
        foreach (var pickList in docs.StoredOf("SaleAllocationReqDocument").Where(d => Matches(form["BranchID"], d.Header["BranchID"]) && Matches(form["PickedBy"], d.Header["RequestingContactID"])
            && Matches(form["Picklist"], d.Header["DocName"]) && Matches(form["CustomerCode"], d.Header["ContactCode"])))
        {
            var order = docs.Source("SaleOrderDocument", pickList.Header["CreateFrom"]);
            foreach (var line in pickList.LineRows.Where(l => !IsTrue(l["Confirmed"])))
                rows.Add(new JsonObject
                {
                    ["ID"] = line["ID"]?.DeepClone(), ["DocID"] = pickList.ID, ["DocName"] = pickList.Header["DocName"]?.DeepClone(), ["DocDate"] = pickList.Header["DocDate"]?.DeepClone(),
                    ["SaleOrder"] = pickList.Header["CreateFrom"]?.DeepClone(), ["SOQty"] = (long)Number(line["SOQty"]), ["Qty"] = (long)Number(line["Qty"]), ["ConfirmedQty"] = (long)Number(line["Qty"]),
                    ["TotalCancelQty"] = 0, ["PendingReqQty"] = (long)Number(line["PendingQty"]), ["ItemID"] = line["ItemID"]?.DeepClone(), ["ItemCode"] = line["ItemCode"]?.DeepClone(),
                    ["ItemName"] = line["ItemName"]?.DeepClone(), ["ItemDescription"] = line["ItemDescription"]?.DeepClone(), ["CustomerCode"] = (long)Number(pickList.Header["ContactCode"]),
                    ["CustomerName"] = pickList.Header["ContactName"]?.DeepClone(), ["ContactID"] = pickList.Header["ContactID"]?.DeepClone(), ["BranchID"] = pickList.Header["BranchID"]?.DeepClone(),
                    ["CompanyID"] = pickList.Header["CompanyID"]?.DeepClone(), ["IsPicklistCreated"] = false, ["CancellationType"] = 0, ["CancellationRemarks"] = "",
                    ["IsFocApplicable"] = order != null && order.DataSet.Any(sc => sc["ItemID"]?.ToString() == line["ItemID"]?.ToString() && IsTrue(sc["IsFOC"])),
                    ["Rate"] = (long)Number(line["Rate"]), ["ViewID"] = 1000053, ["EntityType"] = 1009, ["GUID"] = Guid.NewGuid().ToString(),
                });
        }
        ws.Doc.DataSet = rows;
        return "";
    }

    /// <summary>Writes each confirmed row's quantities and cancellation back to its pick-list line.</summary>
    static string ConfirmLines(Documents docs, WorkingSet ws)
    {
        var confirmed = ws.Doc.DataSet.Select(r => r.AsObject()).Where(r => IsTrue(r["Touched"])).ToList();
        if (confirmed.Count == 0) throw new Refusal("Nothing to save");
        foreach (var row in confirmed)
        {
            var pickList = docs.StoredOf("SaleAllocationReqDocument").First(d => d.ID == (long)Number(row["DocID"]));
            var line = pickList.LineRows.First(l => l["ID"]?.ToString() == row["ID"]?.ToString());
            line["ConfirmedQty"] = Number(row["ConfirmedQty"]).ToString();
            line["QtyCancelled"] = Number(row["TotalCancelQty"]).ToString();
            line["CancellationType"] = row["CancellationType"]?.DeepClone();
            line["CancellationRemarks"] = row["CancellationRemarks"]?.DeepClone();
            line["Confirmed"] = true;
            docs.Persist(pickList, "PL");
        }
        ws.Doc.DataSet = new JsonArray(ws.Doc.DataSet.Where(r => !confirmed.Contains(r.AsObject())).Select(r => r.DeepClone()).ToArray());
        return "Pick list confirmation saved.";
    }

    public static readonly Dictionary<string, DocType> Types = new()
    {
        ["SaleOrderDocument"] = new DocType
        {
            Name = "SaleOrderDocument", Code = 1001, EditView = 1000034, LineKey = "SaleOrderLine", LineType = "SaleOrderLine",
            ItemProperty = "GenericItemCode", DataSetKey = "CustomEntity111", DataSetRelation = "SchemeDetails",
            References =
            {
                ["BranchID"] = StockPoint,
                ["SalesPersonID"] = new Ref("SalesPerson", new[] { "ID" }, Pairs("SalesPersonID=ID", "SalesPersonName=Name"), "Invalid DSR"),
                ["ContactCode"] = new Ref("Customer", new[] { "Code", "ID" }, Pairs("ContactID=ID", "ContactCode=Code", "ContactName=Name", "CustomerGSTIN=GSTIN", "CustomerCreditLimit=CreditLimit", "ContactCreditLimit=CreditLimit", "POS=StateCode"), "Invalid customer"),
                ["POS"] = new Ref("PlaceOfSupply", new[] { "Code", "ID" }, Pairs("POS=Code", "POSName=Name"), "Invalid place of supply"),
                ["BillingType"] = BillingType,
                ["SiteReferenceNo"] = new Ref("SiteReference", new[] { "SRN" }, Pairs("SiteReferenceNo=SRN", "SiteReferenceNumber=SRN"), "Invalid site reference no."),
                ["ShipToPartyNo"] = new Ref("ShipToParty", new[] { "Code", "ID" }, Pairs("ShipToPartyNo=Code", "ShipToPartyName=Name"), "Invalid ship-to party"),
                ["CancellationType"] = new Ref("CancellationType", new[] { "ID", "Code" }, Pairs("CancellationType=ID", "CancellationTypeName=Name"), "Invalid cancellation type"),
            },
            LineReferences = { ["GenericItemCode"] = Material },
            OnLineSet = (docs, doc, line, name) =>
            {
                if (name == "GenericItemCode") line["LocationCode"] = doc.Header["BranchCode"]?.DeepClone();
                if (name == "Qty" && Number(line["Qty"]) < 0) throw new Refusal("Quantity cannot be negative.");
            },
            Save = (docs, ws) =>
            {
                var doc = ws.Doc;
                Require(doc.Header, "BranchID", "Please select stock point");
                Require(doc.Header, "ContactID", "Please select customer");
                RequireQuantity(doc);
                if (doc.ID == 0)
                {
                    doc.Header["StatusName"] = "Open";
                    doc.Header["FenbelixStatusName"] = "Pending";
                    doc.Header["Status"] = "Open";
                    doc.Header["IsClosed"] = false;
                }
                if (doc.Header["CancellationType"] != null)
                {
                    doc.Header["StatusName"] = "Cancelled";
                    doc.Header["FenbelixStatusName"] = "Cancelled";
                    doc.Header["IsClosed"] = true;
                }
                docs.Persist(doc, "SO");
                return "Sale Order " + doc.Header["DocName"] + " saved.";
            },
            Actions =
            {
                ["1010426"] = (docs, ws) => Decide(docs, ws, "SO", "Approved", "IsApprove", "StatusName", "FenbelixStatusName"),
                ["1010529"] = (docs, ws) => Decide(docs, ws, "SO", "Rejected", "IsReject", "StatusName", "FenbelixStatusName"),
                ["1010503"] = ApplySchemes,
            },
        },
        ["PurchaseOrderDocument"] = new DocType
        {
            Name = "PurchaseOrderDocument", Code = 1003, EditView = 1000011, LineKey = "PurchaseOrderLine", LineType = "PurchaseOrderLine", ItemProperty = "ItemID",
            OnCreate = (docs, doc) =>
            {
                doc.Header["ContactName"] = docs.Master("Company").FirstOrDefault(c => Number(c["ID"]) == Number(doc.Header["CompanyID"]))?["SupplierName"]?.DeepClone();
                doc.Header["Status"] = "Draft";
            },
            References =
            {
                ["BranchID"] = StockPoint,
                ["POS"] = new Ref("PlaceOfSupply", new[] { "ID", "Code" }, Pairs("POS=Code", "POSName=Name"), "Invalid place of supply"),
                ["BillingType"] = BillingType,
                ["SiteReferenceNumber"] = new Ref("SiteReference", new[] { "SRN" }, Pairs("SiteReferenceNumber=SRN"), "Invalid site reference no."),
                ["ShipToParty"] = new Ref("ShipToParty", new[] { "Code", "ID" }, Pairs("ShipToParty=Code", "ShipToPartyName=Name"), "Invalid ship-to party"),
                ["RequestingContactID"] = Operator,
            },
            LineReferences = { ["ItemID"] = PurchasedMaterial },
            Save = (docs, ws) =>
            {
                var doc = ws.Doc;
                Require(doc.Header, "BranchID", "Please select stock point");
                RequireQuantity(doc);
                if (doc.ID == 0)
                {
                    doc.Header["Status"] = "Open";
                    doc.Header["StatusName"] = "Open";
                }
                docs.Persist(doc, "PO");
                return "Purchase Order " + doc.Header["DocName"] + " saved.";
            },
            Actions = { ["1000152"] = (docs, ws) => Decide(docs, ws, "PO", "Approved", null, "Status", "StatusName") },
        },
        ["PurchaseInvoiceDocument"] = new DocType
        {
            Name = "PurchaseInvoiceDocument", Code = 1005, EditView = 1000068, LineKey = "PurchaseInvoiceLine", LineType = "PurchaseInvoiceLine", QtyProperty = "VirtualQty",
            References =
            {
                ["BranchID"] = StockPoint,
                ["FenbelixInvoiceNo"] = new Ref("SupplierInvoice", new[] { "SupplierInvoiceNo", "ID" }, Pairs("FenbelixInvoiceNo=SupplierInvoiceNo", "SupplierInvoiceNo", "SupplierInvoiceDate"), "Invalid supplier invoice"),
                ["AccountID"] = new Ref("Account", new[] { "ID" }, Pairs("AccountID=ID", "AccountName=Name"), "Invalid account"),
            },
            LineReferences = { ["ReasonForDamage"] = new Ref("DamageReason", new[] { "ID" }, Pairs("ReasonForDamage=ID", "ReasonForDamageName=Name"), "Invalid damage reason") },
            OnHeaderSet = ReceiveFrom,
            OnLineSet = (docs, doc, line, name) =>
            {
                if (Number(line["VirtualQty"]) < 0 || Number(line["QtyDamaged"]) < 0) throw new Refusal("Quantity cannot be negative.");
                if (Number(line["VirtualQty"]) + Number(line["QtyDamaged"]) > Number(line["PendingQty"]))
                    throw new Refusal("Received and damaged quantity exceed the pending quantity " + line["PendingQty"] + ".");
            },
            Save = (docs, ws) =>
            {
                var doc = ws.Doc;
                Require(doc.Header, "FenbelixCreateFrom", "Please select purchase order");
                RequireQuantity(doc, "VirtualQty");
                doc.Header["SupplierInvoiceNo"] ??= "";
                doc.Header["SupplierInvoiceDate"] ??= "";
                doc.Header["Status"] = "Received";
                var order = docs.Source("PurchaseOrderDocument", doc.Header["FenbelixCreateFrom"]);
                foreach (var line in doc.LineRows)
                {
                    var ordered = order.LineRows.First(l => l["ID"]?.ToString() == line["POLineID"]?.ToString());
                    ordered["ReceivedQty"] = (Number(ordered["ReceivedQty"]) + Number(line["VirtualQty"]) + Number(line["QtyDamaged"])).ToString();
                }
                docs.Persist(order, "PO");
                var invoice = docs.Master("SupplierInvoice").FirstOrDefault(i => i["SupplierInvoiceNo"]?.ToString() == doc.Header["SupplierInvoiceNo"].ToString());
                if (invoice != null) invoice["Received"] = true;
                docs.Persist(doc, "GRN");
                return "GRN " + doc.Header["DocName"] + " saved.";
            },
        },
        ["PurchaseRetRequisitionDocument"] = new DocType
        {
            Name = "PurchaseRetRequisitionDocument", Code = 1007, EditView = 1000081, LineKey = "PurchaseRetRequisitionLine", LineType = "PurchaseRetRequisitionLine",
            References = { ["BranchID"] = StockPoint, ["RequestingContactID"] = Operator },
            OnHeaderSet = ReturnFrom,
            OnLineSet = (docs, doc, line, name) =>
            {
                if (Number(line["Qty"]) < 0 || Number(line["Qty"]) > Number(line["RemainingQty"]))
                    throw new Refusal("Return quantity must be between 0 and " + line["RemainingQty"] + ".");
            },
            Save = (docs, ws) =>
            {
                var doc = ws.Doc;
                Require(doc.Header, "CreateFrom", "Please select purchase invoice");
                KeepQuantities(doc);
                doc.Header["Status"] = "Pending Approval";
                doc.Header["StatusName"] = "Pending Approval";
                var receipt = docs.Source("PurchaseInvoiceDocument", doc.Header["CreateFrom"]);
                foreach (var line in doc.LineRows)
                {
                    line["PRetApprovedQty"] = "0";
                    var received = receipt.LineRows.First(l => l["ID"]?.ToString() == line["GRNLineID"]?.ToString());
                    received["ReturnedQty"] = (Number(received["ReturnedQty"]) + Number(line["Qty"])).ToString();
                }
                docs.Persist(receipt, "GRN");
                docs.Persist(doc, "PR");
                return "Purchase Return " + doc.Header["DocName"] + " saved.";
            },
        },
        ["CustomEntity28"] = new DocType
        {
            Name = "CustomEntity28", Code = 28, EditView = 1000028, DataSetKey = "CustomEntity29",
            References = { ["Distributor"] = new Ref("Company", new[] { "ID" }, Pairs("Distributor=ID", "DistributorName=Name"), "Invalid distributor") },
            OnDataSetRowSet = (docs, doc, row, name) =>
            {
                if (name == "Approve" && IsTrue(row["Approve"]))
                {
                    if (Number(row["ApprovedQty"]) == 0) row["ApprovedQty"] = row["ReturnedQty"]?.DeepClone();
                    row["Reject"] = false;
                }
                if (Number(row["ApprovedQty"]) < 0 || Number(row["ApprovedQty"]) > Number(row["ReturnedQty"]))
                    throw new Refusal("Approved quantity must be between 0 and " + row["ReturnedQty"] + ".");
                row["RejectedQty"] = (long)(Number(row["ReturnedQty"]) - Number(row["ApprovedQty"]));
            },
            Save = ApplyApprovals,
            Actions = { ["1000088"] = PendingReturns },
        },
        ["SaleAllocationReqDocument"] = new DocType
        {
            Name = "SaleAllocationReqDocument", Code = 1009, EditView = 1000053, LineKey = "SaleAllocationReqLine", LineType = "SaleAllocationReqLine", DataSetIsText = true,
            OnCreate = (docs, doc) => doc.Header["ReqValidityDate"] = DateTime.Today.AddDays(7).ToString("yyyy-MM-ddT00:00:00"),
            References = { ["RequestingContactID"] = new Ref("Employee", new[] { "ID" }, Pairs("RequestingContactID=ID", "RequestingContactName=Name"), "Invalid picker") },
            OnHeaderSet = PickFrom,
            OnLineSet = (docs, doc, line, name) =>
            {
                if (Number(line["Qty"]) < 0 || Number(line["Qty"]) > Number(line["PendingQty"]))
                    throw new Refusal("Picked quantity must be between 0 and " + line["PendingQty"] + ".");
            },
            Save = (docs, ws) =>
            {
                var doc = ws.Doc;
                Require(doc.Header, "CreateFrom", "Please select sales order");
                RequireQuantity(doc);
                var order = docs.Source("SaleOrderDocument", doc.Header["CreateFrom"]);
                var before = docs.StoredOf(doc.Type).FirstOrDefault(d => d.ID == doc.ID && doc.ID != 0);
                foreach (var line in doc.LineRows)
                {
                    var ordered = order.LineRows.First(l => l["ID"]?.ToString() == line["SOLineID"]?.ToString());
                    var was = Number(before?.LineRows.FirstOrDefault(l => l["GUID"]?.ToString() == line["GUID"]?.ToString())?["Qty"]);
                    ordered["PickedQty"] = (Number(ordered["PickedQty"]) - was + Number(line["Qty"])).ToString();
                }
                if (order.LineRows.All(l => Number(l["PickedQty"]) >= Number(l["Qty"])))
                {
                    order.Header["IsClosed"] = true;
                    order.Header["StatusName"] = "Closed";
                }
                docs.Persist(order, "SO");
                doc.Header["IsClosed"] ??= false;
                if (doc.ID == 0) doc.Header["StatusName"] = "Open";
                doc.Header["PicklistStatus"] ??= "Open";
                docs.Persist(doc, "PL");
                return "Pick List " + doc.Header["DocName"] + " saved.";
            },
        },
        ["DispatchDocument"] = new DocType
        {
            Name = "DispatchDocument", Code = 1011, EditView = 1000052, LineKey = "DispatchLine", LineType = "DispatchLine", IntegerTotal = true,
            OnCreate = (docs, doc) => doc.Header["Status"] = 0,
            OnHeaderSet = (docs, doc, name) => { if (name == "PicklistCreateFrom") FromPickList(docs, doc, "DispatchedQty"); },
            Save = (docs, ws) =>
            {
                var doc = ws.Doc;
                Require(doc.Header, "PicklistCreateFrom", "Please select pick list");
                if (doc.ID == 0)
                {
                    RequireQuantity(doc);
                    Take(docs, doc, "DispatchedQty");
                }
                doc.Header["Status"] = 1;
                docs.Persist(doc, "DS");
                return "Dispatch " + doc.Header["DocName"] + " saved.";
            },
        },
        ["CustomEntity112"] = new DocType
        {
            Name = "CustomEntity112", Code = 112, EditView = 1000060, DataSetKey = "CustomEntity113", DataSetRelation = "CustomEntity113", DataSetIsText = true,
            References =
            {
                ["BranchID"] = StockPoint,
                ["PickedBy"] = new Ref("Employee", new[] { "ID" }, Pairs("PickedBy=ID", "PickedByName=Name"), "Invalid picker"),
                ["CustomerCode"] = new Ref("Customer", new[] { "Code" }, Pairs("CustomerCode=Code", "CustomerName=Name"), "Invalid customer"),
            },
            OnHeaderSet = (docs, doc, name) =>
            {
                if (name == "Picklist" && docs.Source("SaleAllocationReqDocument", doc.Header[name]) == null) throw new Refusal("Invalid pick list");
            },
            OnDataSetRowSet = (docs, doc, row, name) =>
            {
                if (name == "ConfirmAll" && IsTrue(row["ConfirmAll"])) row["ConfirmedQty"] = row["Qty"]?.DeepClone();
                if (name == "CancellationType" && !docs.Master("CancellationType").Any(t => t["ID"].ToString() == row["CancellationType"]?.ToString())) throw new Refusal("Invalid cancellation type");
                if (Number(row["ConfirmedQty"]) < 0 || Number(row["ConfirmedQty"]) > Number(row["Qty"]))
                    throw new Refusal("Confirmed quantity must be between 0 and " + row["Qty"] + ".");
                row["TotalCancelQty"] = (long)(Number(row["Qty"]) - Number(row["ConfirmedQty"]));
                row["Touched"] = true;
            },
            Save = ConfirmLines,
            Actions = { ["1000157"] = UnconfirmedLines },
        },
        ["SaleInvoiceDocument"] = new DocType
        {
            Name = "SaleInvoiceDocument", Code = 1013, EditView = 1000038, LineKey = "SaleInvoiceLine", LineType = "SaleInvoiceLine",
            DataSetKey = "CustomEntity111", DataSetRelation = "SchemeDetails",
            LineReferences = { ["AccountID"] = new Ref("Account", new[] { "ID" }, Pairs("AccountID=ID", "AccountName=Name", "AccountCode=Code"), "Invalid sales account") },
            // An invoice is made from a dispatch not yet invoiced: its pick list, customer, stock point and lines with their prices.
            OnHeaderSet = (docs, doc, name) =>
            {
                if (name != "PicklistCreateFrom") return;
                var dispatch = docs.Source("DispatchDocument", doc.Header[name]);
                if (dispatch == null || IsTrue(dispatch.Header["Invoiced"])) throw new Refusal("Select a dispatch not yet invoiced");
                doc.Header["PicklistCreateFrom"] = dispatch.Header["PicklistCreateFrom"]?.DeepClone();
                doc.Header["DispatchCreateFrom"] = dispatch.Header["DocName"]?.DeepClone();
                foreach (var copied in new[] { "ContactID", "ContactCode", "ContactName", "BranchID", "BranchName", "BranchCode" }) doc.Header[copied] = dispatch.Header[copied]?.DeepClone();
                doc.Lines = new JsonArray(dispatch.LineRows.Select(l => (JsonNode)new JsonObject
                {
                    ["GUID"] = Guid.NewGuid().ToString(), ["ID"] = 0, ["ItemID"] = l["ItemID"]?.DeepClone(), ["ItemCode"] = l["ItemCode"]?.DeepClone(), ["ItemName"] = l["ItemName"]?.DeepClone(),
                    ["BaseItemCode"] = l["BaseItemCode"]?.DeepClone(), ["UomName"] = l["UomName"]?.DeepClone(), ["HSNSACCode"] = l["HSNSACCode"]?.DeepClone(),
                    ["LocationCode"] = l["LocationCode"]?.DeepClone(), ["Qty"] = l["Qty"]?.DeepClone(), ["Rate"] = l["Rate"]?.DeepClone(),
                }).ToArray());
            },
            Save = (docs, ws) =>
            {
                var doc = ws.Doc;
                Require(doc.Header, "DispatchCreateFrom", "Please select dispatch");
                RequireQuantity(doc);
                if (doc.ID == 0)
                {
                    var dispatch = docs.Source("DispatchDocument", doc.Header["DispatchCreateFrom"]);
                    dispatch.Header["Invoiced"] = true;
                    docs.Persist(dispatch, "DS");
                }
                doc.Header["Status"] = 1;
                doc.Header["StatusName"] = "Invoiced";
                docs.Persist(doc, "SI");
                return "Sales Invoice " + doc.Header["DocName"] + " saved.";
            },
            Actions = { ["1010578"] = ApplySchemes },
        },
        ["SaleReturnRequisitionDocument"] = new DocType
        {
            Name = "SaleReturnRequisitionDocument", Code = 1015, EditView = 1000044, LineKey = "SaleReturnRequisitionLine", LineType = "SaleReturnRequisitionLine",
            LineReferences = { ["CancellationType"] = new Ref("ReturnReason", new[] { "ID" }, Pairs("CancellationType=ID", "ReturnReason=Name"), "Invalid return reason") },
            // A return is made from an invoice: its customer and stock point, and each line still returnable.
            OnHeaderSet = (docs, doc, name) =>
            {
                if (name != "CreateFrom") return;
                var invoice = docs.Source("SaleInvoiceDocument", doc.Header[name]) ?? throw new Refusal("Invalid sales invoice");
                doc.Header["CreateFrom"] = invoice.Header["DocName"]?.DeepClone();
                doc.Header["ParentDocName"] = invoice.Header["DocName"]?.DeepClone();
                doc.Header["InvoiceDate"] = invoice.Header["DocDate"]?.DeepClone();
                foreach (var copied in new[] { "ContactID", "ContactCode", "ContactName", "BranchID", "BranchName", "BillingTypeName" }) doc.Header[copied] = invoice.Header[copied]?.DeepClone();
                doc.Lines = new JsonArray(invoice.LineRows.Where(l => Number(l["Qty"]) > Number(l["ReturnedQty"])).Select(l => (JsonNode)new JsonObject
                {
                    ["GUID"] = Guid.NewGuid().ToString(), ["ID"] = 0, ["SILineID"] = l["ID"]?.DeepClone(), ["ItemID"] = l["ItemID"]?.DeepClone(), ["ItemCode"] = l["ItemCode"]?.DeepClone(),
                    ["ItemName"] = l["ItemName"]?.DeepClone(), ["BaseItemCode"] = l["BaseItemCode"]?.DeepClone(), ["HSNSACCode"] = l["HSNSACCode"]?.DeepClone(), ["UomName"] = l["UomName"]?.DeepClone(),
                    ["Rate"] = l["Rate"]?.DeepClone(), ["RemainingQty"] = (Number(l["Qty"]) - Number(l["ReturnedQty"])).ToString(), ["Qty"] = "0",
                }).ToArray());
            },
            OnLineSet = (docs, doc, line, name) =>
            {
                if (Number(line["Qty"]) < 0 || Number(line["Qty"]) > Number(line["RemainingQty"]))
                    throw new Refusal("Return quantity must be between 0 and " + line["RemainingQty"] + ".");
            },
            Save = (docs, ws) =>
            {
                var doc = ws.Doc;
                Require(doc.Header, "CreateFrom", "Please select sales invoice");
                KeepQuantities(doc);
                var invoice = docs.Source("SaleInvoiceDocument", doc.Header["CreateFrom"]);
                foreach (var line in doc.LineRows)
                {
                    var sold = invoice.LineRows.First(l => l["ID"]?.ToString() == line["SILineID"]?.ToString());
                    sold["ReturnedQty"] = (Number(sold["ReturnedQty"]) + Number(line["Qty"])).ToString();
                }
                docs.Persist(invoice, "SI");
                doc.Header["InvoiceAmount"] = doc.Header["TotalAmount"]?.DeepClone();
                doc.Header["Status"] = 1;
                doc.Header["StatusName"] = "Open";
                docs.Persist(doc, "SR");
                return "Sales Return " + doc.Header["DocName"] + " saved.";
            },
        },
        ["CustomEntity180"] = new DocType
        {
            Name = "CustomEntity180", Code = 180, EditView = 1010307, DataSetKey = "CustomEntity181", DataSetIsText = true,
            OnCreate = (docs, doc) =>
            {
                doc.Header["AllowedDateRanges"] = string.Join(",", docs.Master("DateRange").Select(r => r["ID"].ToString()));
                doc.Header["GenerateReport"] = "";
            },
            References =
            {
                ["ContactCode"] = new Ref("Customer", new[] { "Code", "ID" }, Pairs("ContactID=ID", "ContactCode=Code", "ContactName=Name"), "Invalid customer"),
                ["DateRange"] = new Ref("DateRange", new[] { "ID" }, Pairs("DateRange=ID", "DateRangeDescription=Description", "DateRangeRule=Rule"), "Invalid date range"),
            },
            OnHeaderSet = SetDates,
            Actions = { ["1010746"] = Ledger },
        },
    };

    static IEnumerable<JsonObject> PickLists(Documents docs, string taken) => docs.StoredOf("SaleAllocationReqDocument").Where(d => Open(d, taken).Any()).Select(d => new JsonObject
    {
        ["ID"] = d.ID, ["DocName"] = d.Header["DocName"]?.DeepClone(), ["Picklist"] = d.Header["DocName"]?.DeepClone(), ["DocDate"] = d.Header["DocDate"]?.DeepClone(),
        ["BranchName"] = d.Header["BranchName"]?.DeepClone(), ["ContactName"] = d.Header["ContactName"]?.DeepClone(), ["Customer"] = d.Header["ContactName"]?.DeepClone(),
        ["Code"] = d.Header["DocName"]?.DeepClone(), ["Name"] = d.Header["DocName"]?.DeepClone(), ["CompanyID"] = d.Header["CompanyID"]?.DeepClone(),
    });

    /// <summary>Document lists and reports by ViewID.</summary>
    static readonly Dictionary<string, Func<Documents, Session, IEnumerable<JsonObject>>> Views = new()
    {
        ["1000033"] = (docs, session) => docs.List("SaleOrderDocument", session),
        ["1000009"] = (docs, session) => docs.List("PurchaseOrderDocument", session),
        ["1000064"] = (docs, session) => docs.List("PurchaseInvoiceDocument", session),
        ["1000082"] = (docs, session) => docs.List("PurchaseRetRequisitionDocument", session),
        ["1000058"] = (docs, session) => docs.List("SaleAllocationReqDocument", session),
        ["1000056"] = (docs, session) => docs.List("SaleAllocationReqDocument", session),
        ["1000049"] = (docs, session) => docs.List("DispatchDocument", session),
        ["1000037"] = (docs, session) => docs.List("SaleInvoiceDocument", session),
        ["1000043"] = (docs, session) => docs.List("SaleReturnRequisitionDocument", session),
        ["1010349"] = (docs, session) => docs.CreditNotes(),
        ["1010347"] = (docs, session) => docs.HourlySales(),
        ["1010348"] = (docs, session) => docs.HourlySales(),
    };

    /// <summary>Look-ups by FieldID; the working set is that of the ManagerKey, if any.</summary>
    static readonly Dictionary<string, Func<Documents, WorkingSet, IEnumerable<JsonObject>>> Fields = new()
    {
        ["6898"] = (docs, ws) => docs.Master("StockPoint"),
        ["1001755"] = (docs, ws) => docs.Master("SalesPerson"),
        ["1000659"] = (docs, ws) => docs.Master("Customer"),
        ["421761"] = (docs, ws) => docs.Master("PlaceOfSupply"),
        ["1001135"] = (docs, ws) => docs.Master("PaymentTerm"),
        ["1000500"] = (docs, ws) => docs.Master("BillingType"),
        ["1000502"] = (docs, ws) => docs.Master("SiteReference"),
        ["1000503"] = (docs, ws) => docs.Master("ShipToParty"),
        ["59190"] = (docs, ws) => docs.Master("CancellationType"),
        ["1001028"] = (docs, ws) => docs.Master("Material"),
        ["7884"] = (docs, ws) => docs.Master("StockPoint"),
        ["1001454"] = (docs, ws) => docs.Master("PlaceOfSupply"),
        ["1000162"] = (docs, ws) => docs.Master("BillingType"),
        ["1000158"] = (docs, ws) => docs.Master("SiteReference"),
        ["1000157"] = (docs, ws) => docs.Master("ShipToParty"),
        ["1001710"] = (docs, ws) => docs.Master("Employee"),
        ["1003038"] = (docs, ws) => docs.Master("Customer"),
        ["1000916"] = (docs, ws) => docs.Master("SupplierInvoice").Where(i => !IsTrue(i["Received"])),
        ["1000819"] = (docs, ws) => docs.StoredOf("PurchaseOrderDocument").Where(d => (string)d.Header["Status"] == "Approved" && d.LineRows.Any(l => Number(l["Qty"]) > Number(l["ReceivedQty"])))
            .Select(d => new JsonObject { ["ID"] = d.ID, ["Code"] = d.Header["DocName"]?.DeepClone(), ["Name"] = d.Header["DocName"]?.DeepClone(), ["DocName"] = d.Header["DocName"]?.DeepClone(), ["CompanyID"] = d.Header["CompanyID"]?.DeepClone() }),
        ["7413"] = (docs, ws) => docs.Master("Account"),
        ["1000367"] = (docs, ws) => docs.Master("Company"),
        ["355635"] = (docs, ws) => docs.Master("Employee"),
        ["1000575"] = (docs, ws) => docs.Master("StockPoint"),
        ["1002141"] = (docs, ws) => docs.Master("Customer"),
        ["1000649"] = (docs, ws) => docs.Master("CancellationType"),
        ["1001690"] = (docs, ws) => docs.StoredOf("SaleAllocationReqDocument").Where(d => !IsTrue(d.Header["IsClosed"])).Select(d => new JsonObject
        {
            ["ID"] = d.ID, ["Picklist"] = d.Header["DocName"]?.DeepClone(), ["DocName"] = d.Header["DocName"]?.DeepClone(), ["DocDate"] = d.Header["DocDate"]?.DeepClone(),
            ["BranchID"] = d.Header["BranchID"]?.ToString(), ["CreateFrom"] = d.Header["CreateFrom"]?.DeepClone(), ["CompanyID"] = d.Header["CompanyID"]?.ToString(),
        }),
        ["1000935"] = (docs, ws) => PickLists(docs, "DispatchedQty"),
        ["1001477"] = (docs, ws) => docs.StoredOf("DispatchDocument").Where(d => !IsTrue(d.Header["Invoiced"])).Select(d => new JsonObject
        {
            ["ID"] = d.ID, ["DocName"] = d.Header["DocName"]?.DeepClone(), ["Picklist"] = d.Header["PicklistCreateFrom"]?.DeepClone(), ["DocDate"] = d.Header["DocDate"]?.DeepClone(),
            ["BranchName"] = d.Header["BranchName"]?.DeepClone(), ["ContactName"] = d.Header["ContactName"]?.DeepClone(), ["CompanyID"] = d.Header["CompanyID"]?.DeepClone(),
        }),
        ["1001679"] = (docs, ws) => docs.Master("ReturnReason"),
        ["1000652"] = (docs, ws) => docs.StoredOf("SaleInvoiceDocument").Where(d => d.LineRows.Any(l => Number(l["Qty"]) > Number(l["ReturnedQty"]))).Select(d => new JsonObject
        {
            ["ID"] = d.ID, ["DocName"] = d.Header["DocName"]?.DeepClone(), ["DocDate"] = d.Header["DocDate"]?.DeepClone(), ["ContactName"] = d.Header["ContactName"]?.DeepClone(),
            ["BranchName"] = d.Header["BranchName"]?.DeepClone(), ["TotalAmount"] = (long)Math.Round(Number(d.Header["TotalAmount"])), ["CompanyID"] = d.Header["CompanyID"]?.DeepClone(),
        }),
        ["7092"] = (docs, ws) => docs.Master("Account").Where(a => Number(a["AccountType"]) == 2).Select(a => new JsonObject
        {
            ["ID"] = a["ID"]?.DeepClone(), ["Code"] = a["Code"]?.DeepClone(), ["Name"] = a["Name"]?.DeepClone(), ["AccountID"] = a["ID"]?.DeepClone(),
            ["AccountName"] = a["Name"]?.DeepClone(), ["CompanyID"] = a["CompanyID"]?.DeepClone(),
        }),
        ["1001176"] = (docs, ws) => docs.StoredOf("SaleOrderDocument").Where(d => (string)d.Header["StatusName"] == "Approved" && d.LineRows.Any(l => Number(l["Qty"]) > Number(l["PickedQty"])))
            .Select(d => new JsonObject
            {
                ["ID"] = d.ID, ["DocName"] = d.Header["DocName"]?.DeepClone(), ["SaleOrder"] = d.Header["DocName"]?.DeepClone(), ["SaleOrderDate"] = d.Header["DocDate"]?.DeepClone(),
                ["DocumentName"] = d.Header["DocName"]?.DeepClone(), ["DocumentDate"] = d.Header["DocDate"]?.DeepClone(), ["Customer"] = d.Header["ContactName"]?.DeepClone(),
                ["Code"] = d.Header["DocName"]?.DeepClone(), ["Name"] = d.Header["DocName"] + " - " + d.Header["ContactName"], ["CompanyID"] = d.Header["CompanyID"]?.ToString(),
            }),
        ["1000827"] = (docs, ws) => docs.StoredOf("PurchaseInvoiceDocument").Select(d => new JsonObject
        {
            ["ID"] = d.ID, ["Code"] = d.Header["DocName"]?.DeepClone(), ["Name"] = d.Header["DocName"]?.DeepClone(), ["DocName"] = d.Header["DocName"]?.DeepClone(),
            ["SupplierInvoiceNo"] = d.Header["SupplierInvoiceNo"]?.DeepClone(), ["SupplierInvoiceDate"] = d.Header["SupplierInvoiceDate"]?.DeepClone(), ["CompanyID"] = d.Header["CompanyID"]?.DeepClone(),
        }),
        ["1000316"] = (docs, ws) => docs.Master("DamageReason"),
        ["1000501"] = (docs, ws) => docs.StoredOf("PurchaseInvoiceDocument").Select(d => new JsonObject
        {
            ["ID"] = d.ID, ["Supplier Invoice No"] = d.Header["SupplierInvoiceNo"]?.DeepClone(), ["Supplier Invoice Date"] = d.Header["SupplierInvoiceDate"]?.DeepClone(),
            ["Purchase Order"] = d.Header["FenbelixCreateFrom"]?.DeepClone(), ["CompanyID"] = d.Header["CompanyID"]?.DeepClone(),
        }),
    };
}
