// The ERP server's reports: the credit-note summary, the hourly sale value and count charts, and
// the FVR form's customer ledger, all computed from the stored documents.
using System.Globalization;
using System.Text.Json.Nodes;

namespace ErpServer;

public partial class Documents
{
    static DateTime Date(JsonNode node) => DateTime.TryParse(node?.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : DateTime.MinValue;

    /// <summary>One row per stored sales return: the customer, its code and the credited amount.</summary>
    IEnumerable<JsonObject> CreditNotes() => StoredOf("SaleReturnRequisitionDocument").Select(d => new JsonObject
    {
        ["ID"] = d.ID, ["DocName"] = d.Header["DocName"]?.DeepClone(), ["DocDate"] = d.Header["DocDate"]?.DeepClone(),
        ["ContactName"] = d.Header["ContactName"]?.DeepClone(), ["CreditContactCode"] = d.Header["ContactCode"]?.DeepClone(),
        ["TotalAmount"] = d.Header["TotalAmount"]?.DeepClone(), ["CompanyID"] = d.Header["CompanyID"]?.DeepClone(),
    });

    /// <summary>Today's hours: the count and value of the sales orders and the invoices created in each.</summary>
    IEnumerable<JsonObject> HourlySales()
    {
        var today = DateTime.Today;
        for (int hour = 0; hour < 24; hour++)
        {
            var from = today.AddHours(hour);
            List<Doc> Created(string type) => StoredOf(type).Where(d => Date(d.Header["CreationDate"]) >= from && Date(d.Header["CreationDate"]) < from.AddHours(1)).ToList();
            var sales = Created("SaleOrderDocument");
            var invoices = Created("SaleInvoiceDocument");
            yield return new JsonObject
            {
                ["LastHrs"] = from.ToString("yyyy-MM-ddTHH:mm:ss"), ["ToHr"] = from.AddMinutes(59).ToString("yyyy-MM-ddTHH:mm:ss"),
                ["FromHr"] = from.ToString("HH:00"), ["DocDate"] = today.ToString("yyyy-MM-ddTHH:mm:ss"),
                ["SalesCount"] = sales.Count, ["SalesAmount"] = Money(sales.Sum(d => Number(d.Header["TotalAmount"]))),
                ["InvoiceCount"] = invoices.Count, ["InvoiceAmount"] = Money(invoices.Sum(d => Number(d.Header["TotalAmount"]))),
            };
        }
    }

    /// <summary>The date range's first and last day, by its rule, around today.</summary>
    static void SetDates(Documents docs, Doc doc, string name)
    {
        if (name != "DateRange") return;
        var today = DateTime.Today;
        var start = today.Month >= 4 ? new DateTime(today.Year, 4, 1) : new DateTime(today.Year - 1, 4, 1);
        var (from, to) = (string)doc.Header["DateRangeRule"] switch
        {
            "today" => (today, today),
            "thisMonth" => (new DateTime(today.Year, today.Month, 1), new DateTime(today.Year, today.Month, 1).AddMonths(1).AddDays(-1)),
            "last365Days" => (today.AddDays(-365), today),
            _ => (start, start.AddYears(1).AddDays(-1)),
        };
        doc.Header["FromDate"] = from.ToString("yyyy-MM-ddT00:00:00");
        doc.Header["ToDate"] = to.ToString("yyyy-MM-ddT00:00:00");
        doc.Header["FinancialYear"] = start.Year + "-" + (start.Year + 1);
    }

    /// <summary>
    /// The chosen customer's invoices and returns dated in the range: an invoice is due less what
    /// was returned against it, a return is credit not yet adjusted.
    /// </summary>
    static string Ledger(Documents docs, WorkingSet ws)
    {
        var header = ws.Doc.Header;
        Require(header, "ContactCode", "Select customer");
        var from = Date(header["FromDate"]);
        var to = Date(header["ToDate"]).AddDays(1);
        var customer = docs.Master("Customer").First(c => c["ID"].ToString() == header["ContactID"].ToString());
        var creditDays = (int)Number(docs.Master("PaymentTerm").FirstOrDefault(p => p["ID"]?.ToString() == customer["PaymentTermID"]?.ToString())?["CreditDays"]);
        bool Mine(Doc d) => d.Header["ContactID"]?.ToString() == header["ContactID"].ToString() && Number(d.Header["CompanyID"]) == Number(header["CompanyID"])
            && Date(d.Header["DocDate"]) >= from && Date(d.Header["DocDate"]) < to;
        var returns = docs.StoredOf("SaleReturnRequisitionDocument").Where(Mine).ToList();
        JsonObject Row(Doc d, string type, decimal balance, decimal unadjusted, string original)
        {
            var date = Date(d.Header["DocDate"]);
            return new JsonObject
            {
                ["ID"] = d.ID.ToString(), ["TransactionID"] = d.ID.ToString(), ["TransactionDocName"] = d.Header["DocName"]?.DeepClone(), ["DocName"] = d.Header["DocName"]?.DeepClone(),
                ["DocDate"] = d.Header["DocDate"]?.DeepClone(), ["DocDueDate"] = date.AddDays(creditDays).ToString("yyyy-MM-ddTHH:mm:ss"), ["CreditDays"] = creditDays.ToString(),
                ["overduedays"] = Math.Max(0, (DateTime.Today - date.AddDays(creditDays)).Days).ToString(), ["DocumentType"] = type,
                ["DocAmount"] = d.Header["TotalAmount"]?.DeepClone(), ["BalanceAmount"] = Money(balance), ["UnAdjustedAmount"] = Money(unadjusted),
                ["OriginalInvoiceNo"] = original, ["BillingType"] = d.Header["BillingTypeName"]?.DeepClone(), ["ContactID"] = header["ContactID"].ToString(),
                ["ContactCode"] = header["ContactCode"].ToString(), ["ContactName"] = header["ContactName"]?.DeepClone(), ["CompanyID"] = header["CompanyID"].ToString(),
            };
        }
        var rows = new JsonArray();
        foreach (var invoice in docs.StoredOf("SaleInvoiceDocument").Where(Mine).OrderBy(d => Date(d.Header["DocDate"])))
        {
            var returned = docs.StoredOf("SaleReturnRequisitionDocument").Where(r => r.Header["ParentDocName"]?.ToString() == invoice.Header["DocName"]?.ToString()).Sum(r => Number(r.Header["TotalAmount"]));
            rows.Add(Row(invoice, "Sale Invoice", Math.Max(0, Number(invoice.Header["TotalAmount"]) - returned), 0, invoice.Header["DocName"]?.ToString()));
        }
        foreach (var credit in returns.OrderBy(d => Date(d.Header["DocDate"])))
            rows.Add(Row(credit, "Sale Return", 0, Number(credit.Header["TotalAmount"]), credit.Header["ParentDocName"]?.ToString()));
        ws.Doc.DataSet = rows;
        return "";
    }
}
