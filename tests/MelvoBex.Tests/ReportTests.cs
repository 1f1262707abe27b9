/*
 * Checks the report screens against the seeded documents: the credit note summary with its search,
 * the forward View Report with its credit and due totals, the hourly sale charts, and that amounts
 * read the same in a comma-decimal locale. Dates are relative to today, so Day turns an offset
 * into the printed yyyy-MM-dd form.
 */
using Xunit;

namespace MelvoBex.Tests;

public class ReportTests
{
    static string Day(int offset) => DateTime.Today.AddDays(offset).ToString("yyyy-MM-dd");

    /// <summary>
    /// Picks the one screen line that starts with the label and a colon, which is where a chart
    /// prints its points. Single throws if no line or several lines match.
    /// </summary>
    static string Points(string screen, string label) => screen.Split('\n').Single(l => l.Trim().StartsWith(label + ":"));

    [Fact]
    public void CreditNoteSummaryListsTheStoredReturnsAndSearchNarrowsThem()
    {
        using var app = new TestApp();
        app.OpenMenu("Credit Note Summary");
        Assert.Equal(new[] { "[0] SR000001 | Sunrise Hardware | 100001 | 4200.00 | " + Day(0), "[1] SR000002 | Lakeside Paints | 100002 | 2150.00 | " + Day(-1) }, app.Rows("listViewobject"));
        app.Run("type AutoCompleteTextViewSearch Lakeside");
        Assert.Equal(new[] { "[0] SR000002 | Lakeside Paints | 100002 | 2150.00 | " + Day(-1) }, app.Rows("listViewobject"));
        Assert.Contains("textViewNodatafound TextView \"No data found\"", app.Run("type AutoCompleteTextViewSearch Hilltop"));
        Assert.Empty(app.Rows("listViewobject"));
    }

    [Fact]
    public void FvrListsTheCustomersInvoicesAndReturnsWithTheirTotals()
    {
        // Hilltop Traders is left with no invoices.
        using var app = new TestApp(seed => seed["documents"].AsArray().Where(d => (string)d["Header"]["ContactName"] == "Hilltop Traders").ToList()
            .ForEach(d => seed["documents"].AsArray().Remove(d)));
        app.OpenMenu("forward View Report");
        Assert.Contains("dialog: Select customer", app.Run("tap buttonGenerate"));
        var report = app.Run("dialog OK", "pick customerSpinner 1", "tap buttonGenerate");
        Assert.Equal(new[]
        {
            "[0] SI000001 | Sale Invoice | 21100.00 | SI000001 | " + Day(-2) + " | Decorative",
            "[1] SR000001 | Sale Return | 4200.00 | SI000001 | " + Day(0) + " | Decorative",
        }, app.Rows("list"));
        Assert.Contains("textviewCreditAmount TextView \"4200\"", report);
        // The due amount is the invoice less the return: 21100 - 4200 = 16900.
        Assert.Contains("textviewDueAmount TextView \"16900\"", report);
        // A customer with no documents gives an empty list, the empty-state text and a zero credit
        // amount.
        var none = app.Run("pick customerSpinner 3", "tap buttonGenerate");
        Assert.Empty(app.Rows("list"));
        Assert.Contains("textViewNodatafound TextView \"No data found\"", none);
        Assert.Contains("textviewCreditAmount TextView \"0\"", none);
    }

    [Fact]
    public void ChartsShowTodaysSalesAndInvoicesByHour()
    {
        using var app = new TestApp();
        var value = app.OpenMenu("Sale Value Chart");
        Assert.Contains("(9.59, 42200) (10.59, 0) (11.59, 20700) (12.59, 0)", Points(value, "Sale Value Chart"));
        Assert.Contains("(9.59, 0) (10.59, 21100) (11.59, 0)", Points(value, "SaleInvoice Value Chart"));
        Assert.Contains("(15.59, 6450)", Points(value, "SaleInvoice Value Chart"));
        var count = app.OpenMenu("Sale Count Chart");
        Assert.Contains("(9.59, 1) (10.59, 0) (11.59, 2)", Points(count, "Sale Count Chart"));
        Assert.Contains("(10.59, 1) (11.59, 0)", Points(count, "SaleInvoice Count Chart"));
    }

    [Fact]
    public void AmountsReadTheSameInACommaDecimalLocale()
    {
        var culture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
        // Switches the default thread culture to German, where the comma is the decimal separator.
        // The expected strings are the same as in the default culture. The finally block restores
        // the saved culture so that later tests keep it.
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            using var app = new TestApp();
            Assert.Contains("(9.59, 42200) (10.59, 0) (11.59, 20700) (12.59, 0)", Points(app.OpenMenu("Sale Value Chart"), "Sale Value Chart"));
            app.OpenMenu("forward View Report");
            Assert.Contains("textviewDueAmount TextView \"16900\"", app.Run("pick customerSpinner 1", "tap buttonGenerate"));
        }
        finally
        {
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture;
        }
    }
}
