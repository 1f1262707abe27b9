// The ERP server's generic document engine: dms/Query lists and look-ups, Dms/Create and
// Dms/Update working copies under a ManagerKey, and dms/apply (SetProperty, DeleteDependent,
// Save, PerformAction, StoreAction) driven by the per-type rules in Registry.cs.
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace ErpServer;

public class Doc
{
    public string Type;
    public JsonObject Header;
    public JsonArray Lines = new();
    public JsonArray DataSet = new();

    public Doc Copy() => new() { Type = Type, Header = (JsonObject)Header.DeepClone(), Lines = (JsonArray)Lines.DeepClone(), DataSet = (JsonArray)DataSet.DeepClone() };
    public long ID => (long)Documents.Number(Header["ID"]);
    public IEnumerable<JsonObject> LineRows => Lines.Select(l => l.AsObject());
}

public class WorkingSet
{
    public Session Session;
    public Doc Doc;
    public int Version;
    public bool Dirty;
}

/// <summary>A refusal with the message the app shows.</summary>
public class Refusal : Exception
{
    public Refusal(string message) : base(message) { }
}

public partial class Documents
{
    readonly Store store;
    public readonly Dictionary<string, List<Doc>> Stored = new();
    readonly Dictionary<string, WorkingSet> workingSets = new();

    public Documents(Store store, JsonArray seed)
    {
        this.store = store;
        foreach (var item in seed ?? new JsonArray())
        {
            var doc = new Doc { Type = (string)item["Type"], Header = item["Header"].AsObject().DeepClone().AsObject(), Lines = (JsonArray)(item["Lines"]?.DeepClone() ?? new JsonArray()) };
            // Dates written as "today", "today-3" or "today 10:15" are taken from the day the server starts.
            foreach (var (name, value) in doc.Header.ToList())
                if (value is JsonValue v && v.ToString() is var text && Regex.Match(text, @"^today([+-]\d+)?(?: (\d\d:\d\d))?$") is { Success: true } m)
                    doc.Header[name] = DateTime.Today.AddDays(m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 0)
                        .Add(m.Groups[2].Success ? TimeSpan.Parse(m.Groups[2].Value) : TimeSpan.Zero).ToString("yyyy-MM-ddTHH:mm:ss");
            var type = Types[doc.Type];
            doc.Header["Guid"] = Guid.NewGuid().ToString();
            doc.Header["EntityType"] = type.Code;
            doc.Header["ViewID"] = type.EditView;
            foreach (var line in doc.LineRows) line["GUID"] = Guid.NewGuid().ToString();
            Recompute(doc);
            StoredOf(doc.Type).Add(doc);
        }
    }

    public List<Doc> StoredOf(string type) => Stored.TryGetValue(type, out var list) ? list : Stored[type] = new List<Doc>();

    public static string Money(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);
    public static decimal Number(JsonNode node) => node is JsonValue v && decimal.TryParse(v.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0;
    static string Now => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");

    // ---- dms/Query ----

    public JsonObject Query(JsonObject body, Session session)
    {
        var fieldID = Api.Text(body, "FieldID");
        var viewID = Api.Text(body, "ViewID");
        workingSets.TryGetValue(Api.Text(body, "ManagerKey") ?? "", out var ws);
        IEnumerable<JsonObject> rows;
        if (!string.IsNullOrEmpty(fieldID))
        {
            if (!Fields.TryGetValue(fieldID, out var field)) return Api.Failure("Unknown view/field");
            rows = field(this, ws);
        }
        else
        {
            if (!Views.TryGetValue(viewID ?? "", out var view)) return Api.Failure("Unknown view/field");
            rows = view(this, session);
        }
        Func<JsonObject, bool> filter;
        try { filter = Filter.Parse(Api.Text(body, "FilterString")); }
        catch (FormatException ex) { return Api.Failure(ex.Message); }
        long company = long.TryParse(Api.Text(body, "FilterCompanyID"), out var c) ? c : 0;
        var result = rows.Where(r => company <= 0 || r["CompanyID"] == null || Number(r["CompanyID"]) == company).Where(filter).ToList();
        int size = int.TryParse(Api.Text(body, "PageSize"), out var s) && s > 0 ? s : 50;
        int page = int.TryParse(Api.Text(body, "PageNumber"), out var p) ? p : 0;
        var table = new JsonArray();
        for (int i = page * size; i < Math.Min(result.Count, (page + 1) * size); i++)
        {
            var row = (JsonObject)result[i].DeepClone();
            row["RowNumber"] = i + 1;
            table.Add(row);
        }
        return new JsonObject { ["IsRequestSuccessful"] = true, ["ErrorCode"] = 0, ["Data"] = new JsonObject { ["Table"] = table } };
    }

    /// <summary>The headers of the stored documents of a type, newest first, amounts rounded for the list.</summary>
    public IEnumerable<JsonObject> List(string type, Session session) =>
        StoredOf(type).OrderByDescending(d => (string)d.Header["DocDate"]).ThenByDescending(d => d.ID).Select(d =>
        {
            var row = (JsonObject)d.Header.DeepClone();
            row["TotalAmount"] = (long)Math.Round(Number(row["TotalAmount"]));
            return row;
        });

    public IEnumerable<JsonObject> Master(string table) => (store.Masters[table]?.AsArray() ?? new JsonArray()).Select(r => r.AsObject());

    // ---- Dms/Create and Dms/Update ----

    public JsonObject Open(JsonObject body, Session session, bool create)
    {
        var typeName = Api.Text(body, "EntityType");
        if (typeName == null || !Types.TryGetValue(typeName, out var type)) return Api.Failure("Unknown entity type");
        Doc doc;
        if (create)
        {
            long company = long.TryParse(Api.Text(body, "CompanyID"), out var c) ? c : (long)Number(session.User["DefaultCompanyID"]);
            var companyRow = Master("Company").FirstOrDefault(r => Number(r["ID"]) == company);
            doc = new Doc
            {
                Type = type.Name,
                Header = new JsonObject
                {
                    ["ID"] = 0, ["Guid"] = Guid.NewGuid().ToString(), ["EntityType"] = type.Code, ["ViewID"] = type.EditView,
                    ["DocName"] = "", ["DocDate"] = Now, ["CreationDate"] = Now, ["CompanyID"] = company,
                    ["CompanyName"] = (string)companyRow?["Name"], ["CompanyCode"] = (string)companyRow?["Code"],
                    ["StatusName"] = "Draft", ["TotalAmount"] = "0.00",
                },
            };
            type.OnCreate?.Invoke(this, doc);
        }
        else
        {
            long.TryParse(Api.Text(body, "EntityID"), out var id);
            doc = StoredOf(type.Name).FirstOrDefault(d => d.ID == id)?.Copy();
            if (doc == null)
            {
                var missing = Api.Failure("Document not found");
                missing["EntityDataMap"] = new JsonArray();
                return missing;
            }
        }
        var ws = new WorkingSet { Session = session, Doc = doc };
        var key = Guid.NewGuid().ToString();
        workingSets[key] = ws;
        var reply = Reply(key, ws);
        if (type.DataSetIsText) reply["EntityDataSet"] = null;
        return reply;
    }

    JsonObject Reply(string managerKey, WorkingSet ws)
    {
        var doc = ws.Doc;
        var type = Types[doc.Type];
        var root = new JsonObject
        {
            ["EntityKey"] = (string)doc.Header["Guid"], ["EntityID"] = doc.ID, ["EntityName"] = doc.Type, ["ActionStates"] = "",
            ["IsEntityReadonly"] = false, ["IsEntityPrintable"] = true, ["IsEntityExportable"] = true, ["MarkIsDirty"] = ws.Dirty,
            ["IsEntityArchived"] = false, ["WaterMarkFontSize"] = 0,
            [type.Name] = new JsonArray(Header(doc, type)),
            ["Properties"] = Properties(doc.Header), ["AttributeStates"] = new JsonArray(),
        };
        if (type.LineKey != null) root[type.LineKey] = doc.Lines.DeepClone();
        var map = new JsonArray(root);
        foreach (var line in doc.LineRows)
            map.Add(new JsonObject { ["EntityKey"] = (string)line["GUID"], ["EntityID"] = (long)Number(line["ID"]), ["EntityName"] = type.LineType, ["Properties"] = Properties(line) });
        var dataSet = new JsonArray();
        if (type.DataSetKey != null) dataSet.Add(new JsonObject { [type.DataSetKey] = doc.DataSet.DeepClone() });
        return new JsonObject
        {
            ["IsRequestSuccessful"] = true, ["ErrorCode"] = 0, ["ManagerKey"] = managerKey, ["EntityVersion"] = ws.Version.ToString(),
            ["QueryUser"] = new JsonArray(), ["EntityDataMap"] = map, ["EntityDataSet"] = dataSet,
        };
    }

    /// <summary>The header as sent; some reply classes hold the total as a whole number.</summary>
    static JsonObject Header(Doc doc, DocType type)
    {
        var header = (JsonObject)doc.Header.DeepClone();
        if (type.IntegerTotal) header["TotalAmount"] = (long)Math.Round(Number(header["TotalAmount"]));
        return header;
    }

    static JsonArray Properties(JsonObject entity) => new(entity.Where(p => p.Value is JsonValue)
        .Select(p => (JsonNode)new JsonObject { ["PropertyName"] = p.Key, ["PropertyValue"] = p.Value.ToString() }).ToArray());

    // ---- dms/apply ----

    public JsonObject Apply(JsonObject body, Session session)
    {
        var managerKey = Api.Text(body, "ManagerKey") ?? "";
        if (!workingSets.TryGetValue(managerKey, out var ws) || ws.Session != session)
            return Result(managerKey, null, false, "Session expired or invalid ManagerKey");
        var doc = ws.Doc;
        var type = Types[doc.Type];
        var before = doc.Copy();
        string message = "";
        try
        {
            var action = Api.Text(body, "ActionType");
            var guid = Api.Text(body, "Guid") ?? "";
            var parent = Api.Text(body, "ParentGuid") ?? "";
            switch (action)
            {
                case "SetProperty":
                    var name = Api.Text(body, "PropertyName");
                    var value = body.FirstOrDefault(p => string.Equals(p.Key, "PropertyStringValue", StringComparison.OrdinalIgnoreCase)).Value;
                    if (parent == "" && (guid == "" || guid == (string)doc.Header["Guid"])) SetHeader(doc, type, name, value);
                    else SetRow(doc, type, Api.Text(body, "RelationName"), Api.Text(body, "EntityType"), guid, name, value);
                    break;
                case "DeleteDependent":
                    var line = doc.LineRows.FirstOrDefault(l => (string)l["GUID"] == guid) ?? throw new Refusal("Line not found");
                    doc.Lines.Remove(line);
                    Recompute(doc);
                    break;
                case "Save":
                    message = (type.Save ?? throw new Refusal("Unsupported action"))(this, ws);
                    break;
                case "PerformAction":
                case "StoreAction":
                    if (!type.Actions.TryGetValue(Api.Text(body, "ActionId") ?? "", out var run)) throw new Refusal("Unsupported action");
                    message = run(this, ws);
                    break;
                default:
                    throw new Refusal("Unsupported action");
            }
        }
        catch (Refusal refusal)
        {
            ws.Doc = before;
            return Result(managerKey, ws, false, refusal.Message);
        }
        ws.Version++;
        return Result(managerKey, ws, true, message);
    }

    JsonObject Result(string managerKey, WorkingSet ws, bool success, string message)
    {
        var reply = ws == null ? new JsonObject { ["IsRequestSuccessful"] = true, ["ManagerKey"] = managerKey, ["EntityDataMap"] = new JsonArray() } : Reply(managerKey, ws);
        reply["ActionResult"] = new JsonObject
        {
            ["ActionSuccessful"] = success, ["ActionMessage"] = message,
            ["NewEntityGuid"] = (string)ws?.Doc.Header["Guid"], ["NewEntityName"] = (string)ws?.Doc.Header["DocName"],
        };
        return reply;
    }

    /// <summary>A request value as stored: a JSON bool for true/false, else the value as sent.</summary>
    static JsonNode AsStored(JsonNode value)
    {
        var text = value?.ToString();
        if (bool.TryParse(text, out var flag)) return flag;
        return value?.DeepClone();
    }

    void SetHeader(Doc doc, DocType type, string name, JsonNode value)
    {
        if (type.References.TryGetValue(name, out var reference)) Copy(doc.Header, reference, value, name);
        else doc.Header[name] = AsStored(value);
        type.OnHeaderSet?.Invoke(this, doc, name);
        Recompute(doc);
    }

    /// <summary>A line or data-set row: by Guid, every row when Guid is empty, or a new line for the item property.</summary>
    void SetRow(Doc doc, DocType type, string relation, string entityType, string guid, string name, JsonNode value)
    {
        bool dataSet = type.DataSetKey != null && (relation == type.DataSetRelation || entityType == type.DataSetKey);
        var rows = dataSet ? doc.DataSet : doc.Lines;
        List<JsonObject> targets;
        if (!dataSet && name == type.ItemProperty && (guid == "" || !rows.Any(r => (string)r["GUID"] == guid)))
        {
            var line = new JsonObject { ["GUID"] = guid == "" ? Guid.NewGuid().ToString() : guid, ["ID"] = 0, ["Qty"] = "0" };
            doc.Lines.Add(line);
            targets = new List<JsonObject> { line };
        }
        else if (guid == "") targets = rows.Select(r => r.AsObject()).ToList();
        else targets = rows.Select(r => r.AsObject()).Where(r => (string)r["GUID"] == guid).ToList();
        if (targets.Count == 0) throw new Refusal("Line not found");
        foreach (var row in targets)
        {
            if (!dataSet && type.LineReferences.TryGetValue(name, out var reference)) Copy(row, reference, value, name);
            else row[name] = AsStored(value);
            (dataSet ? type.OnDataSetRowSet : type.OnLineSet)?.Invoke(this, doc, row, name);
        }
        Recompute(doc);
    }

    /// <summary>Sets a reference: finds the master row it names and copies its columns.</summary>
    void Copy(JsonObject target, Ref reference, JsonNode value, string name)
    {
        var text = value?.ToString()?.Trim();
        var row = Master(reference.Table).FirstOrDefault(r => reference.Match.Any(m => string.Equals(r[m]?.ToString(), text, StringComparison.OrdinalIgnoreCase)))
            ?? throw new Refusal(reference.Message ?? "Invalid " + name);
        foreach (var (to, from) in reference.Copy) target[to] = row[from]?.DeepClone();
    }

    /// <summary>Line amounts, the document total, and the scheme rows the lines qualify for.</summary>
    public void Recompute(Doc doc)
    {
        var type = Types[doc.Type];
        decimal total = 0, discount = 0;
        foreach (var line in doc.LineRows)
        {
            var gross = Number(line[type.QtyProperty]) * Number(line["Rate"]);
            var less = Number(line["SchemeDiscount"]);
            line["TotalAmount"] = Money(gross - less);
            total += gross - less;
            discount += less;
        }
        doc.Header["TotalAmount"] = Money(total);
        if (type.DataSetKey == "CustomEntity111")
        {
            doc.Header["TotalDiscount"] = Money(discount);
            doc.Header["SchemeAmount"] = Money(discount);
            doc.Header["DocumentAmount"] = Money(total + discount);
            RebuildSchemes(doc);
        }
    }

    void RebuildSchemes(Doc doc)
    {
        var old = doc.DataSet.Select(s => s.AsObject()).ToList();
        var date = ((string)doc.Header["DocDate"] ?? Now)[..10];
        var customer = doc.Header["ContactID"]?.ToString();
        var rows = new JsonArray();
        foreach (var line in doc.LineRows)
            foreach (var scheme in Master("Scheme").Where(s => s["ItemID"]?.ToString() == line["ItemID"]?.ToString()
                && (s["CustomerID"] == null || s["CustomerID"].ToString() == customer)
                && string.Compare((string)s["EffectiveFrom"], date) <= 0 && string.Compare(date, (string)s["EffectiveTo"]) <= 0))
            {
                if (rows.Any(r => r["SchemeID"].ToString() == scheme["ID"].ToString() && r["ItemID"].ToString() == scheme["ItemID"].ToString())) continue;
                var kept = old.FirstOrDefault(o => o["SchemeID"].ToString() == scheme["ID"].ToString() && o["ItemID"].ToString() == scheme["ItemID"].ToString());
                rows.Add(new JsonObject
                {
                    ["ID"] = scheme["ID"].ToString(), ["DocID"] = doc.ID, ["EntityType"] = "111", ["SchemeID"] = scheme["ID"].ToString(),
                    ["SchemeCode"] = (string)scheme["Code"], ["SchemeName"] = (string)scheme["Name"], ["ItemID"] = scheme["ItemID"].ToString(),
                    ["IsFOC"] = kept?["IsFOC"]?.DeepClone() ?? false, ["IsApplied"] = kept?["IsApplied"]?.DeepClone() ?? false,
                    ["Discount"] = (long)Number(scheme["Discount"]), ["EffectiveFrom"] = (string)scheme["EffectiveFrom"], ["EffectiveTo"] = (string)scheme["EffectiveTo"],
                    ["CustomerID"] = scheme["CustomerID"]?.ToString() ?? "", ["IsFoCApplicable"] = scheme["IsFoCApplicable"]?.ToString().ToLowerInvariant() ?? "false",
                    ["Select"] = kept?["Select"]?.DeepClone() ?? "false", ["IsEditable"] = "true",
                    ["OriginalQty"] = line[Types[doc.Type].QtyProperty]?.ToString(), ["Qty"] = line[Types[doc.Type].QtyProperty]?.ToString(),
                    ["EntityState"] = "1", ["GUID"] = kept?["GUID"]?.ToString() ?? Guid.NewGuid().ToString(),
                });
            }
        doc.DataSet = rows;
    }

    /// <summary>Checks, numbers and stores the document; a stored one is replaced.</summary>
    public void Persist(Doc doc, string prefix)
    {
        var list = StoredOf(doc.Type);
        if (doc.ID == 0)
        {
            long id = list.Count == 0 ? 1 : list.Max(d => d.ID) + 1;
            doc.Header["ID"] = id;
            doc.Header["DocName"] = prefix + id.ToString("D6");
            doc.Header["CreationDate"] = Now;
            long lineID = list.SelectMany(d => d.LineRows).Select(l => (long)Number(l["ID"])).DefaultIfEmpty(0).Max();
            foreach (var line in doc.LineRows) line["ID"] = ++lineID;
        }
        list.RemoveAll(d => d.ID == doc.ID);
        list.Add(doc.Copy());
    }
}
