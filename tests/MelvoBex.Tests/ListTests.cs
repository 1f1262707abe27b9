/*
 * Theories run over the eight list screens. A search for text that no row holds must empty the
 * list. When a stored document has no DocDate, the list's load fails with a toast, yet the screen
 * must end with the loading view hidden and its new-document icon shown.
 */
using Xunit;

namespace MelvoBex.Tests;

public class ListTests
{
    /// <summary>
    /// Each case names the menu, that screen's search box id and its list view id, since the ids
    /// differ from screen to screen.
    /// </summary>
    [Theory]
    [InlineData("Sales Order", "searchView", "list")]
    [InlineData("PickList", "textEntrySearch", "myListView")]
    [InlineData("Dispatch", "autoCompleteTextView1", "DispatchDocumentlist")]
    [InlineData("Sales Invoice", "AutoCompleteTextViewSearch", "listViewobject")]
    [InlineData("Sales Return", "searchView", "list")]
    [InlineData("Purchase Order", "autoSuggestTxt", "listView_salesOrder")]
    [InlineData("GRN", "autoCompleteTextView1", "GRNlist")]
    [InlineData("Purchase Return", "AutoCompleteTextViewSearch", "PurchaseReturnListview")]
    public void ASearchThatMatchesNothingEmptiesTheList(string menu, string search, string list)
    {
        using var app = new TestApp();
        app.OpenMenu(menu);
        // The list must start non-empty, or the empty check after the search would prove nothing.
        Assert.NotEmpty(app.Rows(list));
        app.Run("type " + search + " zzz");
        Assert.Empty(app.Rows(list));
    }

    /// <summary>A stored document without a date makes the list's load fail; the screen stays usable.</summary>
    [Theory]
    [InlineData("Sales Order", "SaleOrderDocument", "newSalesDockIcon", null)]
    [InlineData("PickList", "SaleAllocationReqDocument", "imageViewAddnewSales", null)]
    [InlineData("Dispatch", "DispatchDocument", "imagViewNewSalesIcon", null)]
    [InlineData("Sales Invoice", "SaleInvoiceDocument", "imageViewNewSalesIcon", null)]
    [InlineData("Sales Return", "SaleReturnRequisitionDocument", "newSalesDockIcon", null)]
    [InlineData("Purchase Order", "PurchaseOrderDocument", "plus", "autoSuggestTxt")]
    [InlineData("GRN", "PurchaseInvoiceDocument", "imagViewNewSalesIcon", "autoCompleteTextView1")]
    [InlineData("Purchase Return", "PurchaseRetRequisitionDocument", "imageViewNewSalesIcon", "AutoCompleteTextViewSearch")]
    public void AFailedLoadHidesTheLoadingViewAndShowsTheNewIcon(string menu, string type, string icon, string search)
    {
        // The hook given to TestApp removes DocDate from the header of the first seeded document
        // of the type. For the GRN screen that type is PurchaseInvoiceDocument.
        using var app = new TestApp(seed => seed["documents"].AsArray().First(d => (string)d["Type"] == type)["Header"].AsObject().Remove("DocDate"));
        var screen = app.OpenMenu(menu);
        Assert.Contains("toast: ", screen);
        Assert.DoesNotContain("LoadingView", screen);
        Assert.Contains(icon + " ImageView", screen);
        // Screens given a search id must also keep the loading view hidden after a search once the
        // load has failed. Cases with null skip this check.
        if (search != null) Assert.DoesNotContain("LoadingView", app.Run("type " + search + " 0"));
    }
}
